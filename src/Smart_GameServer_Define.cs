using UnityEngine;

//----------------------------------
public static class Smart_GameServer_Define
{
    //-----------------------
    //기본정의
    //-----------------------
    public const int NAMELEN = 32;        /* 이름 길이 */
    public const int MAX_URL_LEN = 104;

    //-----------------------
    //사이즈
    //-----------------------
    public const int MAX_CLIENT = 3000;       /* 최대 클라 */
    public const int MAX_CHANNEL_COUNT = 10;  /* 채널 개수 */
    /// <summary>
    /// Has the same value as MAX_PLAYROOM_CLIENT, while MAX_GAMEROOM_CLIENT allows 10.
    /// </summary>
    public const int MAX_GAMEROOM_MAX_USERCOUNT = 2;      /* 게임방에 입장가능한 최대인원 수 */
    public const int MAX_HAVE_COUPON_COUNT = 5;

    public const int MAX_GAMEROOM_CLIENT = 10;            //실제 게임방 최대 인원 수
    public const int MAX_PLAYROOM_CLIENT = 2;              //플레이룸 최대 인원 수

    //Emblem
    public const int MAX_EMBLEM_PAGE_COUNT = 8;         //한 페이지당 캐릭터 카운트
    public const int MAX_EMBLEM_PAGE = 4;               //총 페이지 수

    //Map
    public const int MAX_ADVENTUREMAP_STAGE = 12;

    // World Grand Prix
    public const int MAX_ADVENTURE_MAPCOUNT = 40;       //Zone 총 갯수

    //JOYPOT
    public const int MAX_JOYPOT_PAGE_COUNT = 9;         //한 페이지당 감자
    /// <summary>
    /// Eleven pages map to the enum_JoypotPage values 0 through 10, where 10 is SPECIAL_JOYPOT.
    /// </summary>
    public const int MAX_JOYPOT_PAGE = 11;              //총 페이지 수 (마지막 페이지는 SPECIAL POG 페이지)
    public const int MAX_JOYPOT_CHAR_COUNT = 3;         //캐릭터 타입

    /// <summary>
    /// 9 joypots per page times 11 pages gives 99 in total, and this includes the special last
    /// page.
    /// </summary>
    public const int MAX_JOYPOT_COUNT = MAX_JOYPOT_PAGE_COUNT * MAX_JOYPOT_PAGE;            //감자 전체 개수
    /// <summary>
    /// 129600 seconds is 1.5 times DAY_SECOND (86400), which is 36 hours.
    /// </summary>
    public const int MIN_JOYPOT_TIME = 129600;          //기본 감자 최소 시간
    public const int MIN_JOYPOT_COIN = 631;             //기본 감자 최소 코인

    //JUNGLE COIN
    public const int MAX_LIMIT_JUNGLE_COIN = 1000;      //정글코인 +1000 이벤트 보상 기준
    public const int MAX_JUNGLE_COIN = 999999;          //정글코인 보유량 999999

    //-----------------------
    //시간 (초)
    //-----------------------
    public const int DAY_SECOND = 86400;                //하루

    public const int MAX_GIFT_OF_PAGE = 8;

    public const int MAX_RANK_LIST_COUNT = 4;
    public const int MAX_LOCAL_RANK_LIST_COUNT = 5;

    public const int EXIST_GAMEDB_BY_MEBER_NUMBER_MAX_COUNT = 10;

    public const int SEND_MY_FRIEND_MAX_COUNT = 50;     //(2013.09.26)
    public const int FRIEND_COUNT = 100;

    public const int MAX_RANK_TOP = 100;
    public const int MAX_RANK_PREV = 0;
    public const int MAX_RANK_NEXT = 0;
    /// <summary>
    /// 101 is MAX_RANK_TOP (100) plus one, which leaves room for an extra row such as the user's
    /// own entry.
    /// </summary>
    public const int MAX_RANK_RECV_LIST = 101;
    public const int MAX_RANK_USER_LIST = 30;
}
