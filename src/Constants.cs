/*
 * Game-wide constants: mode flags, resource caps, code bases for items, levels and characters, map
 * sizes and resource path prefixes. It also holds a small routine that XORs strings with a
 * repeating key.
 */
using System;

public class Constants
{
    /// <summary>
    /// Flags combine with bitwise OR; Single equals Adventure | Nonstop (1 + 2 = 3).
    /// </summary>
    [Flags]
    public enum eGameMode
    {
        Adventure        = (1<<0),
        Nonstop          = (1<<1),
        Multi            = (1<<2),

        Single           = 3,
        /// <summary>
        /// 1&lt;&lt;28 is 268435456; subtracting one sets bits 0 to 27, so every mode flag up to
        /// 1&lt;&lt;27 is included.
        /// </summary>
        All              = (1<<28)-1,
    }

    public const int GuidePageCount = 12;
    public const int FriendPage_Per_Count = 25;
    public const int STAGE_COUNT = 5;
    public const int MAX_ADVENTUREMAP_STAGE = 5;

    public const int ObtainMax_offline_Cash = 11;
    public const int ObtainMax_offline_OneTime_Coin = 999;
    public const int ObtainMax_offline_OneTime_Exp  = 9999;

    public const int MAX_COIN = 999999;
    public const int MAX_CASH = 999999;
    public const int LEVEL_CAN_GET_CASH = 58;       //이 레벨 이상에서 획득하는 것만 캐시가 된다..
	public const int LEVEL_COUNT = 69;  //0~68
    /// <summary>
    /// Must stay LEVEL_COUNT - 1.
    /// </summary>
    public const int MAX_LEVEL = 68;


    /* EmblemPlay type ----------------------------------------------------------------------------------------------*/
    public const int EmblemCode_Nonstop = 8;  
    public const int EmblemCode_Multi   = 16;
    /*--------------------------------------------------------------------------------------------------------------*/

    /// <summary>
    /// Friends asked about per REQ_EXIST_GAMEDB_BY_MEBER_NUMBER, which always sends 100 member numbers.
    /// </summary>
    public const int REQ_EXIST_FRIEND_100 = 100;
    /*--------------------------------------------------------------------------------------------------------------*/



    /* Map  ----------------------------------------------------------------------------------------------*/
    public const byte PROBALILITY_MAX_INDEX = 100;
    /* Adv G5Map  ----------------------------------------------------------------------------------------*/
    public const int G5MAP_VERSION = 1;
    public const int MAX_PATH = 260;
    /*--------------------------------------------------------------------------------------------------------------*/
	public const float COMBO_BONUS_DELAY = 3.0f;

	/* item ----------------------------------------------------------------------------------------------*/
	public const int MAX_HAS_ITEM_NUMBER = 5;
	public const int CREATE_ITEM_NEED_COUNT = 5;	
	public const int ITEM_EFFECT_WIDTH_ALL = 99;
	public const int ITEM_EFFECT_HEIGHT_ALL = 99;
    public const byte PASS_BINARY_FILE = 55;        //강제로 페스한데.. 테스트용임...
	/*--------------------------------------------------------------------------------------------------------------*/

    //code
    public const int DEFAULT_BOMBCODE = 40500000;
    public const int SeedCodeStart = 60000000;
    public const int CharPerLine = 3;
    public const int SeedLevelCount = 4;
    public const int JoyLinePerPage = 3;

    public const int SeedExpMinutes = 10;


    /*--------------------------------------------------------------------------------------------------------------*/
    /* map size -----------------------------------------------------------------------------------------------*/
    public const int MULTI_MAPSIZE_X = 10;
    public const int MULTI_MAPSIZE_Y = 8;
    public const int NONSTOP_HINT_MAPSIZE_X = 8;
    public const int NONSTOP_HINT_MAPSIZE_Y = 8;
    /*--------------------------------------------------------------------------------------------------------------*/



    //    제휴, info ui관련
    public const int EMBLEM_CODESTART = 30000000;
    public const int EMBLEM_LEVEL_COUNT = 4;
    public const int EMBLEM_MAX_LEVEL = 3;


    public const int MAX_ERROR_STRING_LEN = 50;         //50보다는 크게.. 로 해둔..
    public const int ONTIME_WARNINGEFFECT = 10;



    /*--------------------------------------------------------------------------------------------------------------*/
    /* 사용중인 Item UI의 code-------------------------------------------------------------------------------------*/
    public const int ItemCodeStart = 40000006;                              //상점에서 쓰인 아이템 시작 코드
    public const int MAX_DP_ITEM_SLOT = 5;                                   //사용할 수 있는 슬롯의 갯수 최대 5개
    public const int MAX_EQUIP_ITEM_SLOT = 3;
    public const int EQUIP_ITEM_SORT = 6;

    /// <summary>
    /// Equip codes start at the same value as RareGoldenBellCode, so that item is the first equip
    /// code. The named codes continue up to TimeUpNonstopCode, and no constant here uses 40000020.
    /// </summary>
    public const int EquipItem_Start_Code = 40000014;
    public const int RareGoldenBellCode = 40000014;                         //상점에서 쓰인 아이템 골든코드
    public const int TimeUpAdvCode = 40000015;                              //증상상점에서 시간증가 모드 코드
    public const int RareBlockCode = 40000016;                              //상점에서 쓰인 레어블록 코드
    public const int BettingUpgradeCode = 40000017;                         //상점에서 쓰인 배팅 업그레이드 코드
    public const int InfiniteMixHintCode = 40000018;                        //상점에서 쓰인 등분설치 코드
    public const int MysteryBombCode = 40000019;                            //상점에서 쓰인 미스터리 함정 코드
    public const int TimeUpNonstopCode = 40000021;

    /* 기타끝 - end  ------------------------------------------------------------------------------------*/
    /*--------------------------------------------------------------------------------------------------------------*/



    public const int LevelCodeStart = 90000000;
    public const int PotCodeStart = 60100000;
    public const int CharCodeStart = 10000000;
    public const int JoyItemCodeStart = 60200000;
    public const int JoyItemCount = 4;

    /// <summary>
    /// Spans 40000001 to 40000020, which is 20 codes. ItemCodeStart and the equip codes fall inside
    /// it, while TimeUpNonstopCode (40000021) lies just past the end.
    /// </summary>
    public const int ComItemCodeStart = 40000001;
    public const int ComItemCodeEnd = 40000020;

	public const string LEVEL_ICON_ID = "UI_data/prefab/classicon/G5_classicon_";
    //path
    public const string CoinPath = "UI_data/prefab/itemshop/itemshop_";
    public const string SeedPath = "popo_charic/smart_seed_prb/smart_seed";
    public const string PotPath = "popo_charic/smart_pot_prb/smart_pot";
    public const string CharPath = "popo_charic/smart_cha_prb/smart_Cha";
    public const string JoyItemPath = "ui_data/prefab/joy_sitem/joy_sitem_";
    public const string NoJoyPath = "popo_charic/smart_cha_prb/smart_Cha_ani";

    //dart
    public const int DartItemCount = 7;
    public const int RelativeLevelStart = 57;

    //nonstop
    public const int NonstopMeterLimit = 9999;



    /// <summary>
    /// Equal to int.MaxValue, 2147483647.
    /// </summary>
    public const int Max_Int_Value = int.MaxValue;
    public const int RelativeLevel_MaxExp = 1700000;


    /// <summary>
    /// Repeating key read by Encrypt; the array is public and mutable, so changing it changes every
    /// later result.
    /// </summary>
    public static char[] KEYWORD = "KEYWORD_PLACEHOLDER".ToCharArray();

    /// <summary>
    /// XORs each character with the key character at the same position modulo the key length; with
    /// a key of length L, character L reuses key index 0. Feeding the output back through Encrypt
    /// with the same key restores the input, and an empty input yields an empty string.
    /// </summary>
    public static string Encrypt(string _original)
    {
        char[] srcBS = _original.ToCharArray();
        string dstBS = string.Empty;
        for (int i = 0, wordsIdx = 0; i < srcBS.Length; i++, wordsIdx++)
        {
            // Wraps the key index back to zero; for example, a key of length 3 gives indices 0, 1,
            // 2, 0, 1 and so on.
            if (wordsIdx >= KEYWORD.Length)
                wordsIdx = 0;
            // XOR of two chars yields an int that is cast back to char, so the result may hold
            // non-printable characters.
            dstBS += (char)(srcBS[i] ^ KEYWORD[wordsIdx]);
        }
        return dstBS;
    }
}
