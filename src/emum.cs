using System;
using UnityEngine;

//===============================================================================
public enum eDefine
{
    /// <summary>
    /// This is a marker for a value that has not been set, chosen so it stays well away from the
    /// small enum values used elsewhere.
    /// </summary>
    Not_Set = 9999
};
//-------------------------------------------------------------------------------
public delegate void SetCurSceneAfterLoading(G5_OneLobby.E_LOBBY_TYPE eScene);
public delegate void CallBackFunc();
public delegate void CallBack_After_Receive1(int n1);
public delegate void CallBack_After_Receive2(int n1, int n2);
public delegate void CallBack_After_Receive3(int n1, int n2, int n3);
public delegate void CallBack_After_Receive_str(string str);
public delegate void CallBack_After_AnsUseItem();
public delegate void CallBackAfterLoading(int nValue);
public delegate void CallBackAfterLoading2();
public delegate void Fb_CallBackFunc(long memberNo, string name);
//===============================================================================
public enum enum_LackJoyLevel
{
    JOYPOT_1LEVEL = 0,

    JOYPOT_2LEVEL,
	
	JOYPOT_3LEVEL,

    JOYPOT_4LEVEL,

    /// <summary>
    /// Growth levels are 0 to 3, and GROWTH_COMPLETE is 4.
    /// </summary>
    JOYPOT_GROWTH_COMPLETE,
};
//===============================================================================
public enum enum_JoypotPage
{
    PAGE_1_JOYPOT = 0,

    PAGE_2_JOYPOT = 1,

    PAGE_3_JOYPOT = 2,

    PAGE_4_JOYPOT = 3,

    PAGE_5_JOYPOT = 4,

    PAGE_6_JOYPOT = 5,

    PAGE_7_JOYPOT = 6,

    PAGE_8_JOYPOT = 7,

    PAGE_9_JOYPOT = 8,

    PAGE_10_JOYPOT = 9,

    /// <summary>
    /// Equals MAX_JOYPOT_PAGE - 1, the last page.
    /// </summary>
    SPECIAL_JOYPOT = 10
};
//===============================================================================
public enum enum_JoyPotState
{
    NORMAL = 0,  //일반적인 정상 상태

    LACK,        //부족 상태
	
	DEAD,		//죽음 상태

    /// <summary>
    /// NONE comes last, so the real states are 0 to 2.
    /// </summary>
    NONE

};
//===============================================================================
public enum ePopupStyle
{
    _JustClose,

    _YesNo
};
//===============================================================================
public enum enum_AgeInfo
{
	/// <summary>
	/// NONE_AGE is 0, so TEENAGE_LESS gets the highest value even though it is the youngest group;
	/// age values are not in age order.
	/// </summary>
	NONE_AGE,   //정보를 가져올수 없을 경우

	TEENAGE,       //10대
	TWENTY,		//20대
	THIRTY, 	//30대
	FORTY,		//40대
	FITTY_OVER,	//50대 이상
	TEENAGE_LESS//10대 미만

};
//===============================================================================
// 성별 정보
public enum enum_Sex
{
    NONE_SEX = 0,

    MAN = 1,

    WOMAN = 2
};
//===============================================================================
public enum enum_DisConnState
{
	DIS_CONN_NONE,           // 정상
	DIS_CONN_KEEP_ALIVE,	 // 핑체크 실패
	DIS_CONN_SECURITY,       // 보안에러
    DIS_CONN_NETWORK,        // 네트워크
    DIS_CONN_BUFFER,         // 버퍼에러
	DIS_CONN_DOS_ATTACK,	 // 도스 어택
	DIS_CONN_GAMEGUARD,		 // 게임가드
	DIS_CONN_DISCONNECT,	 // 접속 끊김
	DIS_CONN_DUPLICATION,	// 중복 로그인
	DIS_CONN_PROTOCOL,		 //프로토콜 파싱
	DIS_CONN_FORCE,			//클라이언트에서 강제로 끊었을때
	DIS_CONN_ETC             // 기타
};
//===============================================================================
public enum SERVER_TYPE
{
	ROUTING_SERVER = 0,
	GAME_SERVER,
	CENTER_SERVER,
};
//===============================================================================
/* 보안모듈 관련 클라리언트 연결 상태 ENUM*/
public enum enumServerConnectState
{
	state_disconnect = 0,
	state_try_connection,
	/// <summary>
	/// This is the connected state; the name is used exactly as written by the code that refers to
	/// it.
	/// </summary>
	sate_connection,
    max_state_server_connect_state,
};
//===============================================================================
public enum eKeepAliveEvent
{
    None,
    Kick_Default,
    Kick_Resume,
    Kick_Button,
    Kick_ResumeOverGap,
    Kick_MultiReConnect,
    Kick_MaxDelay,
};
//===============================================================================
/// <summary>
/// Item-shop item codes, 40000014 to 40000019 in the order of the shop's itemShop_ buttons.
/// </summary>
public enum E_GameItem
{
    eGameItem_Add_Bell_Time = Constants.EquipItem_Start_Code,
    eGameItem_Elixir_A,
    eGameItem_Elixir_B,
    eGameItem_Elixir_C,
    eGameItem_Vitamin_A,
    eGameItem_Vitamin_B,
};
//===============================================================================
/// <summary>
/// Frames of the item shop's price icon, in the same order as the coin and cash frames elsewhere.
/// </summary>
public enum E_CoinOrCash
{
    e_Coin = 0,
    e_Cash,
    e_Coupon,
};
//===============================================================================
public enum E_GUI_MESSAGE
{
    E_GUI_MESSAGE_BUTTON_CLICK,
};
//===============================================================================
/// <summary>
/// String-table ids; each value is the id itself.
/// </summary>
public enum StringTable
{
    _70000044 = 70000044,
    _70000105 = 70000105,
};
//===============================================================================
public enum eMoney
{
    COIN = 0,

    CASH,

    /// <summary>
    /// Can serve as the count of money kinds, which is 2.
    /// </summary>
    MAX
};
//===============================================================================
public enum enumG5_Change_Option
{
    eChanged_Bgm = 0,

    eChanged_Eff_sound,

    eChanged_Vibration,

    eChanged_JoypotAlarm,

    eChanged_DartAlarm, 

    /// <summary>
    /// Can serve as the count of option kinds, which is 5.
    /// </summary>
    max_enumG5_Change_Option
};
//===============================================================================
// 돈, 캐쉬 관련 리턴값
public enum SwapResult
{
	Swap_Success,
	Swap_Able,
	Swap_Unable,
};
//===============================================================================
// Dart Text Tuple
enum enum_DartTextState 
{ 
	enum_DartNone, enum_DartOffline, enum_DartReady, enum_DartCounting 
}
//===============================================================================
// 구간 타입 
enum emum_Zone
{
	BEGINNER = 0, EASY, NORMAL, HARD, FREE , CHALLENGE
};
//===============================================================================
// Block Type
public enum enum_G5_Block
{
	eG5_Block_1 = 0,
	eG5_Block_2 = 1,
	eG5_Block_3 = 2,
	eG5_Block_4 = 3,
	eG5_Block_5 = 4,
	eG5_Block_6 = 5,

	/// <summary>
	/// None and ItemStart both equal 6, so a value-to-name lookup such as ToString gives back only
	/// one of the two names.
	/// </summary>
	eG5_Block_None = 6,

	eG5_Block_ItemStart = 6,
	//아이템
	eG5_Block_Lightning = 7,
	eG5_Block_Ice = 8,
	eG5_Block_Fire = 9,
	eG5_Block_ThunderBolt = 10,
	eG5_Block_Blizzard = 11,
	eG5_Block_Meteo = 12,
	eG5_Block_Timer = 13,
	eG5_Block_TimeMachine = 14,
	eG5_Block_TimeUp1 = 15,
	eG5_Block_TimeUp2 = 16,
	eG5_Block_TimeUp3 = 17,
	eG5_Block_TimeUp4 = 18,
	/// <summary>
	/// ItemEnd and Enum_End both equal 19, so any new item has to be added before them, with both
	/// moved up together.
	/// </summary>
	eG5_Block_ItemEnd = 19,

	eG5_Block_Enum_End = 19,

	// Bounds the rules code tests against. Normal..Max-1 are the six colours, so "below Max" is an
	// ordinary colour block and "above Max" an item or other special block.
	eG5_Block_Normal = 0,
	eG5_Block_Correct = 5,				// last colour a hint may change a block to
	eG5_Block_Max = 6,
	// Items lie strictly between Block_Move_Left and UncommonEnd (7 to 18), as in CheckItem.
	eG5_Block_Block_Move_Left = 6,
	eG5_Block_UncommonEnd = 19,
	eG5_Block_Item_Attribute = 7,		// first item
	eG5_Block_Lightning_Attribute = 19,	// end of the items

	// Items that line matches make (ThunderBolt, Blizzard, Meteo, TimeMachine) and their upgrades,
	// made by swapping two of the same. The upgrades reuse the other item blocks, so every made item
	// is a real item with a prefab and item data.
	eG5_Block_UpgradeThunderBolt = 7,
	eG5_Block_UpgradeBlizzard = 8,
	eG5_Block_UpgradeMeteo = 9,
	eG5_Block_UpgradeTimeMachine = 13,

	// Made-item kinds counted by G5_Item_Manager: Gold..DeadSkull are the made items, BombBetty..
	// Eyeball their upgrades.
	eG5_Block_Gold = 10,
	eG5_Block_Silver = 11,
	eG5_Block_Bronze = 12,
	eG5_Block_DeadSkull = 14,
	eG5_Block_BombBetty = 7,
	eG5_Block_Zombie = 8,
	eG5_Block_HealingBlock = 9,
	eG5_Block_Eyeball = 13,

	// Charges the bell gauge. No map, table or prefab makes this block in this version.
	eG5_Block_Bell = 20

};
//-------------------------------------------------------------------------------
// Block Group Type
public enum enum_G5_BlockGroup
{
	eG5_BlockGroup_None = 0,

	/// <summary>
	/// Groups run 1 to 6, one higher than eG5_Block_1 to 6 which run 0 to 5, because 0 is used to
	/// mean no group.
	/// </summary>
	eG5_BlockGroup_1 = 1,
	eG5_BlockGroup_2 = 2,
	eG5_BlockGroup_3 = 3,
	eG5_BlockGroup_4 = 4,
	eG5_BlockGroup_5 = 5,
	eG5_BlockGroup_6 = 6,

	eG5_BlockGroup_Enum_End = 7
};
//-------------------------------------------------------------------------------
// Block 및 기타 소재 감자 설치 가능 타입
public enum enum_G5_Install
{
	eG5_Install_Impossible = 0,
	eG5_Install_Possible = 1,
	eG5_Install_None = 2,

	eG5_Install_Enum_End = 3
};
//-------------------------------------------------------------------------------
// 보드 타입
public enum enum_G5_Board
{
	eG5_Board_Clear = 0,      // 반투명 판
	eG5_Board_Normal = 1,     // 일반 판
	eG5_Board_Iron = 2,       // 강화 판
	eG5_Board_Titanium = 3,   // 최강판

	/// <summary>
	/// None comes after the real board types, so a value below 4 is always a real board.
	/// </summary>
	eG5_Board_None = 4,

	eG5_Board_Enum_End = 5,

	// A cleared board: no longer a goal, and 0 in the board grid sent to the server.
	eG5_Board_None3 = 0,
	eG5_Board_Use = 0,
	eG5_Board_1 = 0,

	eG5_Board_Max = 5,
	BOARD_EMPTY = 4
};
//===============================================================================
//Layer 타입
public enum enum_G5_Layer
{
	eG5_Layer_Ice = 0,       // 얼음

	eG5_Layer_None = 1,

	eG5_Layer_Enum_End = 2,

	// The layer that holds its block in place and has a layer object: ice is the only one.
	eG5_Layer_Box = 0,
	eG5_Layer_Vase = 0
};
//===============================================================================
public enum enum_G5_Explosion_Code
{
	eG5_Explosion_Fail = 0, eG5_Explosion_Success = 1
};
//-------------------------------------------------------------------------------
public enum enum_G5_Swap_Code
{
	eG5_Swap_Fail = 0, eG5_Swap_Success = 1
};
//-------------------------------------------------------------------------------
public enum enum_G5_Move_Direction
{
    eG5_Move_Direction_None = 0, 
    eG5_Move_Direction_Left = 1,
	eG5_Move_Direction_Right = 2,
	eG5_Move_Direction_Up = 3,
	eG5_Move_Direction_Down = 4,

	/// <summary>
	/// Real directions are 1 to 4; 0 means no movement.
	/// </summary>
	eG5_Move_Direction_Enum_End = 5 
};
//-------------------------------------------------------------------------------
public enum enum_G5_Check_Explosion_Code
{
	eG5_Check_Explosion_Fail = 0, eG5_Check_Explosion_Success = 1
};
//-------------------------------------------------------------------------------
public enum enum_G5_MapMode
{
	eG5_MapMode_Normal = 0, eG5_MapMode_Ice = 1,

	/// <summary>
	/// No value is given, so it becomes 2 by following Ice = 1.
	/// </summary>
	eG5_MapMode_Enum_End
};
//-------------------------------------------------------------------------------
public enum enum_G5_Return
{
	eG5_Return_Fail = 0, eG5_Return_Success = 1, eG5_Return_ERROR = 2
};
//-------------------------------------------------------------------------------
public enum enumRankMode
{
    MULTI_RANK = 0,
    /// <summary>
    /// Each value here is built from the one before, so adding a mode before MAX_RANK_MODE means
    /// updating that chain.
    /// </summary>
    NONE_STOP_RANK = MULTI_RANK + 1,
    MAX_RANK_MODE = NONE_STOP_RANK + 1,
};
//-------------------------------------------------------------------------------
public enum enumRankRange
{
    FRIEND = 0,
    LOCAL = 1,
    ME = 2,
    MAX_BUTTON_TYPE = 3,
}
//-------------------------------------------------------------------------------
public enum enum_MapRankState
{
    C_RANKING,
    B_RANKING,
    A_RANKING,
    S_RANKING
}
//-------------------------------------------------------------------------------
enum enumAreaType
{
    AT_NATION = 0,
    AT_CITY = 1,
    AT_GU = 2,
    AT_DONG = 3,
    AT_LOW = 4,
    
    MAX_AREA_TYPE,
}
//-------------------------------------------------------------------------------
enum enum_G5_Combo_Bonus
{
    NONE_COMBO_BONUS = 0,
    CLEAR_COMBO_BONUS = 1,
    NONECLEAR_COMBO_BONUS = 2,
}
//-------------------------------------------------------------------------------
enum PatternType
{
    TYPE_A = 0,
    TYPE_B,
    MAX_TYPE,
};
//-------------------------------------------------------------------------------
public enum enumCollPos
{
    /// <summary>
    /// The only member of this enum, so it works as a named constant of 8 rather than as a list of
    /// positions.
    /// </summary>
    MAX_COLL_POS = 8,
}

public enum enum_G5_Game_Type
{
    REAL_GAME = 0,
    TURN_GAME = 1,
    SINGLE_GAME = 2,
}
//===============================================================================
