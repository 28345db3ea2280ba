/// <summary>
/// Message numbers count up one by one from DEFINE_GAME_PROTOCOL, so the wire value of each entry
/// depends on its position; inserting, removing or reordering an entry renumbers everything after
/// it.
/// </summary>
enum TALTETIA_GAME_PROTOCOL
{
    //PROTOCOL
    GAME_PROTOCOL_VERSION = 0x0052,     // 82

    /* game */
    DEFINE_GAME_PROTOCOL = 20000,

    //접속 시작
    PTCL_REQ_GAME_CONNECTION,				//20001 게임서버에 접속
    /// <summary>
    /// The trailing numbers in the comments are hand-written and not checked by the compiler; the
    /// real value is always 20000 plus the entry's position after DEFINE_GAME_PROTOCOL.
    /// </summary>
    PTCL_ANS_GAME_CONNECTION,				//20002 이 프로토콜은 온 이후  아이디어 요청

    //기타 일반 정보
    PTCL_REQ_OTHER_GAME_URL_INFO,			//20003 링크 URL 정보 요청
    PTCL_ANS_OTHER_GAME_URL_INFO,			//20004 링크 URL 정보 결과


    /* item */
    /* CREATE INFO */
    PTCL_REQ_MY_INFO,						//20005
    PTCL_ANS_MY_INFO,						//20006

    /// <summary>
    /// Requests and answers come in pairs, with the answer always one more than its request, so
    /// dropping one side of a pair shifts every later pair's numbering.
    /// </summary>
    PTCL_REQ_STRAIGHT_WIN_INFO,				//20007 SP 정보 요청
    PTCL_ANS_STRAIGHT_WIN_INFO,				//20008 SP 정보 결과

    PTCL_REQ_SET_LOCAL_UPDATE,				//20009 정보 업데이트 - 헌마기
    PTCL_ANS_SET_LOCAL_UPDATE,				//20010 정보 업데이트 결과 - 헌마기

    PTCL_REQ_REENTRY_GAMEROOM,				//20011 재입장요청
    PTCL_ANS_REENTRY_GAMEROOM,				//20012 재입장결과
    /// <summary>
    /// This event has no request partner, so from here on requests are even numbers and answers are
    /// odd.
    /// </summary>
    PTCL_EVENT_REENTRY_GAME_DATA,			//20013 재입장결과전송(자막 등)

    PTCL_REQ_INSERT_GAMEROOM,				//20014 일반 게임룸 입장 요청
    PTCL_ANS_INSERT_GAMEROOM,				//20015 일반 게임룸 입장 결과

    PTCL_REQ_INSERT_FRIEND_GAMEROOM,		//20016 친구 게임룸 입장 요청
    PTCL_ANS_INSERT_FRIEND_GAMEROOM,		//20017 친구 게임룸 입장 결과

    PTCL_REQ_MAKE_FRIEND_ROOM,				//20018 친구방 만들기 요청
    PTCL_ANS_MAKE_FRIEND_ROOM,				//20019 친구방 만들기 결과

    PTCL_REQ_LEAVE_GAMEROOM,				//20020 게임룸에서 나가기 요청
    PTCL_ANS_LEAVE_GAMEROOM,				//20021 게임룸에서 나가기 결과

    PTCL_REQ_GAMEROOMUSER_LIST,				//20022 게임룸 유저정보 요청
    PTCL_ANS_GAMEROOMUSER_LIST,				//20023 게임룸 유저정보 결과

    PTCL_REQ_GAMEROOM_STATE_INFO,			//20024 게임룸 감자정보 요청
    PTCL_ANS_GAMEROOM_STATE_INFO,			//20025 게임룸 감자정보 결과

    PTCL_REQ_START_GAME,					//20026 게임 시작 요청
    PTCL_ANS_START_GAME,					//20027 게임 시작 결과

    PTCL_REQ_LOADING_END,					//20028 게임 로딩 종료 요청
    PTCL_ANS_LOADING_END,					//20029 게임 로딩 종료 결과

    PTCL_REQ_GAME_INFO,						//20030 게임 정보 요청
    PTCL_ANS_GAME_INFO,						//20031 게임 정보 결과

    PTCL_REQ_CONTINUE_GAME_INFO,			//20032 끝장 게임 정보 업데이트
    PTCL_ANS_CONTINUE_GAME_INFO,			//20033 끝장 게임 정보 업데이트

    PTCL_REQ_ADVENTURE_MAP_INFO,			//20034 MAP 정보 요청
    PTCL_ANS_ADVENTURE_MAP_INFO,			//20035 MAP 정보 결과

    PTCL_REQ_SET_ADVENTURE_MAP_INFO,		//20036 MAP 정보 업데이트
    PTCL_ANS_SET_ADVENTURE_MAP_INFO,		//20037 MAP 정보 업데이트 결과

    PTCL_REQ_EMBLEM_INFO,					//20038 훈장 정보 요청
    PTCL_ANS_EMBLEM_INFO,					//20039 훈장 정보 결과

    PTCL_REQ_SET_EMBLEM_INFO,				//20040 훈장 정보 업데이트 요청
    PTCL_ANS_SET_EMBLEM_INFO,				//20041 훈장 정보 업데이트 결과

    PTCL_REQ_JUNGLE_COIN_INFO,				//20042 COIN 정보 요
    PTCL_ANS_JUNGLE_COIN_INFO,				//20043 COIN 정보 결

    PTCL_REQ_ADD_JUNGLE_CASH_UPDATE,		//20044 CASH 정보 요청
    PTCL_ANS_ADD_JUNGLE_CASH_UPDATE,		//20045 CASH 정보 결과 

    PTCL_REQ_ADD_JUNGLE_COIN_UPDATE,		//20046 COIN 정보 요청
    PTCL_ANS_ADD_JUNGLE_COIN_UPDATE,		//20047 COIN 정보 결과

    PTCL_REQ_JUNGLE_CASH_INFO,				//20048 CASH 정보 요청
    PTCL_ANS_JUNGLE_CASH_INFO,				//20049 CASH 정보 결과

    PTCL_REQ_LEVEL_INFO,					//20050 레벨 정보 요청
    PTCL_ANS_LEVEL_INFO,					//20051 레벨 정보 결과

    PTCL_REQ_SET_UPDATE_LEVEL_INFO,			//20052 레벨 정보 업데이트 요청
    PTCL_ANS_SET_UPDATE_LEVEL_INFO,			//20053 레벨 정보 업데이트 결과

    PTCL_REQ_USER_JOYPOT_CARE_END_DATE_INFO,//20054
    PTCL_ANS_USER_JOYPOT_CARE_END_DATE_INFO,//20055

    PTCL_REQ_SET_USER_JOYPOT_CARE_END_DATE_INFO,	//20056 유저 돌보기 시간 정보 업데이트 요청
    PTCL_ANS_SET_USER_JOYPOT_CARE_END_DATE_INFO,	//20057 유저 돌보기 시간 정보 업데이트 결과

    PTCL_REQ_JOYPOT_INFO,					//20058 JOYPOT 정보 요청
    PTCL_ANS_JOYPOT_INFO,					//20059 JOYPOT 정보 결과

    PTCL_REQ_UPDATE_JOYPOT_STATE,			//20060 JOYPOT 상태 업데이트 요청
    PTCL_ANS_UPDATE_JOYPOT_STATE,			//20061 JOYPOT 상태 업데이트 결과

    PTCL_REQ_UPDATE_JOYPOT_EXP,				//20062 JOYPOT 경험치 업데이트 요청
    PTCL_ANS_UPDATE_JOYPOT_EXP,				//20063 JOYPOT 경험치 업데이트 결과

    PTCL_REQ_UPDATE_JOYPOT_CARE_END_TIME,	//20064 JOYPOT 돌보기 시간 업데이트 요청
    PTCL_ANS_UPDATE_JOYPOT_CARE_END_TIME,	//20065 JOYPOT 돌보기 시간 업데이트 결과

    PTCL_REQ_DEL_JOYPOT_GIFTCODE,			//20066 JOYPOT 기프트코드 삭제 요청
    PTCL_ANS_DEL_JOYPOT_GIFTCODE,			//20067 JOYPOT 기프트코드 삭제 결과

    PTCL_REQ_UPDATE_JOYPOT_CREATE_CHAR,		//20068 JOYPOT 등장 시간 업데이트 요청
    PTCL_ANS_UPDATE_JOYPOT_CREATE_CHAR,		//20069 JOYPOT 등장 시간 업데이트 결과

    PTCL_REQ_BUY_JOYPOT_SEED,				//20070 JOYPOT 씨앗 구입 요청
    PTCL_ANS_BUY_JOYPOT_SEED,				//20071 JOYPOT 씨앗 구입 결과

    PTCL_REQ_BUY_JOYPOT_POT,				//20072 JOYPOT 화분 구입 요청
    PTCL_ANS_BUY_JOYPOT_POT,				//20073 JOYPOT 화분 구입 결과

    PTCL_REQ_DEL_JOYPOT_SEED,				//20074 JOYPOT 씨앗 파괴 요청
    PTCL_ANS_DEL_JOYPOT_SEED,				//20075 JOYPOT 씨앗 파괴 결과

    PTCL_REQ_DEL_CHARACTER,					//20076 캐릭터 삭제 요청
    PTCL_ANS_DEL_CHARACTER,					//20077 캐릭터 삭제 결과

    PTCL_REQ_BUY_JOYPOT_SPECIAL_ITEM,		//20078 JOYPOT 스페셜 아이템 구입 요청
    PTCL_ANS_BUY_JOYPOT_SPECIAL_ITEM,		//20079 JOYPOT 스페셜 아이템 구입 결과

    PTCL_REQ_DART_INFO,						//20080 다트 정보 요청
    PTCL_ANS_DART_INFO,						//20081 다트 정보 결과

    PTCL_REQ_DART_THROW_INFO,				//20082 다트 획득 정보 업데이트 요청
    PTCL_ANS_DART_THROW_INFO,				//20083 다트 획득 정보 업데이트 결과

    PTCL_REQ_BUY_DART,						//20084 다트 구입 요청
    PTCL_ANS_BUY_DART,						//20085 다트 구입 결과

    /* HAVE ITEM */
    PTCL_REQ_HAVE_ITEM,						//20086 아이템 정보 요청
    PTCL_ANS_HAVE_ITEM,						//20087 아이템 정보 결과

    PTCL_REQ_USE_ITEM,						//20088 아이템 사용 요청
    PTCL_ANS_USE_ITEM,						//20089 아이템 사용 결과

    /* shop list */
    PTCL_REQ_BUY_JUNGLE_COIN_CUPON_ITEM,	//20090 정글코인 쿠폰 구입 요청
    PTCL_ANS_BUY_JUNGLE_COIN_CUPON_ITEM,	//20091 정글코인 쿠폰 구입 결과

    PTCL_REQ_BUY_EXP_CUPON_ITEM,			//20092 경험치 쿠폰 구입 요청
    PTCL_ANS_BUY_EXP_CUPON_ITEM,			//20093 경험치 쿠폰 구입 결과

    PTCL_REQ_BUY_JUNGLE_COIN_GIFTCARD_ITEM,	//20094 정글코인 구입 요청
    PTCL_ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM, //20095 정글코인 구입 결과

    PTCL_REQ_BUY_JUNGLE_CASH_GIFTCARD_ITEM,	//20096 정글캐쉬 구입 요청
    PTCL_ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM,	//20097 정글캐쉬 구입 결과

    /* 대표감자*/
    PTCL_REQ_REPRESENTATIVE_JOYPOT,			//20098 대표감자 설정 요청
    PTCL_ANS_REPRESENTATIVE_JOYPOT,			//20099 대표감자 설정 결과
    /// <summary>
    /// The comment numbers keep matching position through this block even though the blank-line
    /// grouping changes, so the count is still unbroken.
    /// </summary>
    PTCL_REQ_SELECT_JOYPOT_INDEX,			//20100 대표감자 대기째 설정 요청
    PTCL_ANS_SELECT_JOYPOT_INDEX,			//20101 대표감자 대기째 설정 결과
    PTCL_REQ_SERVERTIME_INFO,				//20102 서버 시간 정보 요청
    PTCL_ANS_SERVERTIME_INFO,				//20103 서버 시간 정보 결과
    PTCL_REQ_REPRESENTATIVE_JOYPOT_INFO,	//20104 대표감자 정보 요청
    PTCL_ANS_REPRESENTATIVE_JOYPOT_INFO,	//20105 대표감자 정보 결과

    PTCL_REQ_GIFT_INFO,						//20106 선물함 리스트 정보 요청
    PTCL_ANS_GIFT_INFO,						//20107 선물함 리스트 정보 결과

    PTCL_REQ_USE_GIFT,						//20108 선물함 선물 사용 요청
    PTCL_ANS_USE_GIFT,						//20109 선물함 선물 사용 결과

    PTCL_REQ_DEL_GIFT,						//20110 선물함 선물 선택 삭제 요청
    PTCL_ANS_DEL_GIFT,						//20111 선물함 선물 선택 삭제 결과

    PTCL_REQ_MY_SEND_JOYPOT_GIFT,			//20112 조이팟 선물 보냄함 정보 요청
    PTCL_ANS_MY_SEND_JOYPOT_GIFT,			//20113 조이팟 선물 보냄함 정보 결과

    PTCL_REQ_SYNC_DUNGEON_MAX_POINT,		//20114 던젼 최고기록 싱크 요청
    PTCL_ANS_SYNC_DUNGEON_MAX_POINT,		//20115 던젼 최고기록 싱크 결과

    PTCL_REQ_DUNGEON_MAX_POINT_INFO,		//20116 던젼 최고기록 UI 정보 요청
    PTCL_ANS_DUNGEON_MAX_POINT_INFO,		//20117 던젼 최고기록 UI 정보 결과

    PTCL_REQ_UPDATE_DUNGEON_MAX_POINT,		//20118 던젼 최고기록 UI 정보 업데이트 요청
    PTCL_ANS_UPDATE_DUNGEON_MAX_POINT,		//20119 던젼 최고기룩 UI 정보 업데이트 결과

    PTCL_REQ_GIVE_GUIDE_ITEM,				//20120 각 구간 안내 아이템 지급 요청
    PTCL_ANS_GIVE_GUIDE_ITEM,				//20121 각 구간 안내 아이템 지

    PTCL_REQ_GM_CHEAT_COMMAND,				//20122 GM 치트 명령 요청
    PTCL_ANS_GM_CHEAT_COMMAND,				//20123 GM 치트 명령 결과

    /* UPDATE */
    PTCL_REQ_UPDATE_RECOMMAND,				//20124 추천아이테 업 정보 요청
    PTCL_ANS_UPDATE_RECOMMAND,				//20125 추천아이테 업 정보 결과

    PTCL_REQ_UPDATE_PRINCESSNAME,			//20126 공주이름 업 정보 요청
    PTCL_ANS_UPDATE_PRINCESSNAME,			//20127 공주이름 업 정보 결과

    PTCL_REQ_CHANGE_UPDATE_NICKNAME,		//20128 유져이름 업 정보 요청
    PTCL_ANS_CHANGE_UPDATE_NICKNAME,		//20129 유져이름 업 정보 결과

    PTCL_REQ_LAST_LOGIN_DATE,				//20130 마지막 로그인 시간
    PTCL_ANS_LAST_LOGIN_DATE,				//20131 마지막 로그인 시간


    PTCL_REQ_EXIST_GIFTBOX_NEW,				//20132 새로 온 선물함 유무 요청
    PTCL_ANS_EXIST_GIFTBOX_NEW,				//20133 새로 온 선물함 유무 결과

    PTCL_REQ_MY_FRIEND_COUNT,				//20134 친구 정보 카운트 요청
    PTCL_ANS_MY_FRIEND_COUNT,				//20135 친구 정보 카운트 결과

    PTCL_REQ_MY_FRIEND_LIST,				//20136 내 친구 정보 리스트 요청
    PTCL_ANS_MY_FRIEND_LIST,				//20137 내 친구 정보 리스트 결과

    PTCL_REQ_EXIST_GAMEDB_BY_MEBER_NUMBER,	//20138 내 고유정보 
    PTCL_ANS_EXIST_GAMEDB_BY_MEBER_NUMBER,	//20139 내 친구 정보 


    /* event */
    PTCL_EVENT_DEFINITION,					//20140

    PTCL_EVENT_INVITE_FRIEND,				//20141 상태 정보
    PTCL_EVENT_INVITE_FRIEND_BY_CENTER,		//20142 친구 초대 센터로 보냄
    PTCL_EVENT_INVITE_GAMEROOM_INFO,		//20143 친구 결과를 다시 친구 게임룸에 보냄

    PTCL_EVENT_GAME_END,					//20144 게임 끝났음을 유저들에게 알려줌
    PTCL_EVENT_GAME_END_LEVEL,				//20145 게임 끝났음을 유저들에게 알려줌

    /* GIFT */
    PTCL_EVENT_SEND_GIFT,					//20146 게임서버에서 다른 유저에게 선물보내는 브로드캐스팅
    PTCL_EVENT_SEND_DART_GIFT,				//20147 다트 선물 보냄 이벤트
    PTCL_EVENT_SEND_SEED_GIFT,				//20148 씨앗 선물 보냄 이벤트
    PTCL_EVENT_SEND_CHAR_GIFT,				//20149 캐릭터 선물 보냄 이벤트

    /* GM TOOL */
    PTCL_EVENT_GM_DUPLICATION_OUT,			//20150
    PTCL_EVENT_ROOM_OUT,					//20151 방 삭제 이벤트

    /* KEEP ALIVE */
    PTCL_REQ_CHECK_KEEP_ALIVE,				//20152 유저 핑체크 요청
    PTCL_ANS_CHECK_KEEP_ALIVE,				//20153 유저 핑체크 ANS
    PTCL_KEEP_ALIVE_CLIENT,					//20154
    PTCL_EVENT_FORCE_OUT_BY_KEEP_ALIVE_CLIENT,//20155 강제추방 ANS (게임서버 -> 클라)

    PTCL_NOTIFY_GUIDE_VIEW,					//20156
    /// <summary>
    /// This leave event sits between keep-alive and exit messages rather than with the other
    /// events, but its number still comes from its position.
    /// </summary>
    PTCL_EVENT_LEAVE_USER,					//20157 100%싱크 다 맞고 점수획득할 때 - 유저 LEAVE
    PTCL_NOTIFY_CLIENT_ERROR,				//20158 강제 끊을 에러시 - 원인 전송

    PTCL_REQ_GAME_EXIT,						//20159
    PTCL_ANS_GAME_EXIT,						//20160

    /* LOCAL RANK */
    PTCL_REQ_RANK_MY_LIST,					//20161
    PTCL_ANS_RANK_MY_LIST,					//20162
    PTCL_REQ_RANK_MY_INFO,					//20163
    PTCL_ANS_RANK_MY_INFO,					//20164

    /* WORLD RANK */
    PTCL_REQ_RANK_USER_LIST,				//20165
    PTCL_ANS_RANK_USER_LIST,				//20166

    /// <summary>
    /// This request has no answer entry after it, so END_GAME_DEFINITION ends up just one past it.
    /// </summary>
    PTCL_REQ_MY_FRIEND_LIST_BY_UERNUM,		//소환이벤트(유저고유값으로 친구 리스트 가져오기)

    /// <summary>
    /// End marker, one past the last real message, useful as an exclusive upper bound when checking
    /// ranges.
    /// </summary>
    END_GAME_DEFINITION,
};
