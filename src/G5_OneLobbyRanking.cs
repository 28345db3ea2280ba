using UnityEngine;
public class G5_OneLobbyRanking : G5_OneLobbyBase
{
	// 정적 변수
	public static int	PageSize		= 4;
	public static int	ListSize		= 5;

	// 메모리 공간만 확보해 두자--;
	public RankListData[]	m_List			= new RankListData[ListSize];

	// 각줄 버튼
	public UIButton[]		m_btnDetail		= new UIButton[5];

	public SpriteText		m_MyInfoText;

	// 상하좌우 버튼
	public UIButton			m_btnPrevPage;
	public UIButton			m_btnNextPage;

	public UIButton			m_btnPrev;

	// 멀티레벨용 스프라이트
	public PackedSprite		m_sprMulti;

	public UIButton			m_BtnModeChange;

	private int				m_nCurListCount;		// 지금 적용가능한 리스트 수.

	//-------------------------------------------
	// UI용 오프라인 표시
	private GameObject		m_OfflineCover;

	//-------------------------------------------
	// 스피너
	private GameObject		m_Spin;

	//-------------------------------------------
	// 라디오 버튼 --;
	private UIRadioBtn m_btnMe;
	private UIRadioBtn m_btnFriend;
	private UIRadioBtn m_btnTown;	

	/////////////////////////////////////////////
	// 함수부.
	/////////////////////////////////////////////

	~G5_OneLobbyRanking()
	{
		// Rows that Start never filled are still null and are skipped.
		m_btnDetail = null;

		for( int i = 0; i < ListSize; ++i )
		{
			if( m_List[i] != null )
			{
				m_List[i].Clear();
			}
			m_List[i] = null;
		}
		m_List = null;
	}

	public override void Start()
	{
		// 최대 점수를 요청한다.
		RankManager.SendReqDungeonMaxPoint();

		// 팝업숨김.
		GameObject cover = GameObject.Find( "G5_rank_ui_img_popup" );
		cover.SetActiveRecursively( false );

		// Rows are bound to scene objects whose names end in 0 to 4. A missing object makes
		// GetComponent fail here.
		for( int i = 0; i < ListSize; ++i )
		{
			m_List[i] = new RankListData();

			m_List[i].m_MemberNo	= 0;
			m_List[i].m_Photo		= GameObject.Find( "G5_rank_ui_sta_userPhoto" + i.ToString() ).GetComponent<WebImageLoader>();
			m_List[i].m_Name		= GameObject.Find( "G5_rank_ui_txt_userName" + i.ToString() ).GetComponent<SpriteText>();
			m_List[i].m_Rank		= GameObject.Find( "G5_rank_ui_txt_userRank" + i.ToString() ).GetComponent<SpriteText>();
			m_List[i].m_Score		= GameObject.Find( "G5_rank_ui_txt_userScore" + i.ToString() ).GetComponent<SpriteText>();
			m_btnDetail[i]			= GameObject.Find( "G5_rank_ui_bt_detail" + i.ToString() ).GetComponent<UIButton>();
		}

		m_MyInfoText	= GameObject.Find( "G5_rank_ui_txt_myinfo" ).GetComponent<SpriteText>();
		m_MyInfoText.Text = "";
		RankListData mine = new RankListData();
		mine.m_Rank = m_MyInfoText;

		m_btnPrevPage	= GameObject.Find( "G5_rank_ui_bt_left" ).GetComponent<UIButton>();
		m_btnNextPage	= GameObject.Find( "G5_rank_ui_bt_right" ).GetComponent<UIButton>();
		Vector3 scale	= Vector3.one;
		m_btnPrevPage.gameObject.transform.localScale = scale;
		m_btnNextPage.gameObject.transform.localScale = scale;

		m_sprMulti		= GameObject.Find( "G5_rank_ui_sta_title0" ).GetComponent<PackedSprite>();

		m_BtnModeChange	= GameObject.Find( "G5_rank_ui_bt_title" ).GetComponent<UIButton>();

		UIRadioBtn radioBtn;
		radioBtn		= GameObject.Find( "G5_rank_ui_bt_my" ).GetComponent<UIRadioBtn>();
		radioBtn.Value	= true;

		m_OfflineCover = GameObject.Find( "G5_rank_ui_img_cover" );
		m_OfflineCover.SetActiveRecursively( false );

		// 라디오 버튼 --;
		m_btnMe			= GameObject.Find( "G5_rank_ui_bt_my" ).GetComponent<UIRadioBtn>();
		m_btnFriend		= GameObject.Find( "G5_rank_ui_bt_friend" ).GetComponent<UIRadioBtn>();
		m_btnTown		= GameObject.Find( "G5_rank_ui_bt_town" ).GetComponent<UIRadioBtn>();	

		// Depth, start position and mode are reset before the list is registered, so the first
		// request starts from the top in NONE_STOP_RANK.
		RankManager.SetCurMaxDepth();
		RankManager.m_eDetailDepth	= enumAddressDepth.MAX_DEPTH;
		RankManager.ClearStartPos();
		RankManager.m_eRankMode		= enumRankMode.NONE_STOP_RANK;

		ClearText();

		// m_List is handed over by ref together with the count callback, so the rows must already
		// be built above. Every reply then passes through SetCurListCount and RefreshPage.
		RankManager.SetCurUI_Mine( ref mine );
		RankManager.SetCurUI( ref	m_List, ListSize,
								new RankManager.OnReciveCallBack( SetCurListCount ) );
	}

	// 선언 시점에서 초기화해줄수 없는 경우는
	// Clear로 초기화를 해줘야함.
	public override void Clear()
	{
		// The spinner is destroyed by name here, not through m_Spin.
		G5_OneLobby.inst.DestroyObj_Immediately( "com_spin3" );
		RankManager.ClearAllData();
	}

	// 처리할 데이터 수
	private void SetCurListCount( int _Count )
	{
		m_nCurListCount = _Count;
		RefreshPage();
	}

	// 랭크 정보 종합하여 리프레쉬.
	private void RefreshPage()
	{
		// 지금 던전 정보를 보고 있는 심각한 상황--;
		bool bInDetailInfo = RankManager.m_eDetailDepth != enumAddressDepth.MAX_DEPTH || RankManager.m_eButtonType == enumRankRange.FRIEND;

		// Detail buttons stay hidden while drilled into a depth or while in the friend range, and
		// are shown only in the top-level own or local ranges. Only the first m_nCurListCount rows
		// are touched here; the rows after them are blanked below.
		for( int i = 0; i < m_nCurListCount; ++i )
		{
			m_btnDetail[i].gameObject.SetActiveRecursively( !bInDetailInfo );
		}

		for( int i = m_nCurListCount; i < ListSize; ++i )
		{
			SetLine( i, 0, "", "", "", false, "" );
			m_btnDetail[i].gameObject.SetActiveRecursively( false );
		}

		// 던전정보 상세보기 중이면 안나옴.
		m_btnPrevPage.gameObject.SetActiveRecursively( bInDetailInfo && RankManager.GetCurStart() > 1 );
		// Paging arrows appear only while bInDetailInfo is true. Previous is hidden on the first
		// page. Next needs a full page back: with PageSize 4, a reply of 4 or 5 rows
		// shows it and 3 rows hides it.
		m_btnNextPage.gameObject.SetActiveRecursively( bInDetailInfo && PageSize <= m_nCurListCount );

		// 사진이 필요없는 경우 숨김
		if( ( RankManager.m_eButtonType == enumRankRange.LOCAL ) ||
			( RankManager.m_eButtonType == enumRankRange.ME &&
			RankManager.m_eDetailDepth == enumAddressDepth.MAX_DEPTH ) )
		{
			for( int i = 0; i < ListSize; ++i )
			{
				m_List[i].m_Photo.gameObject.SetActiveRecursively( false );
			}
		}

		// The offline cover is raised only once no answer is pending, so a request in flight shows
		// the spinner rather than the cover.
		if( RankManager.bWaitAnswer == false &&
			( RankManager.m_bPRIVILIX_Ranking_Server_Error || !ST<G5_NetMgr>.inst().IsConnectGameServer() ) )
		{
			m_OfflineCover.SetActiveRecursively( true );
		}
		else
		{
			m_OfflineCover.SetActiveRecursively( false );
		}

		// The spinner is removed once the answer is in. Update creates a new one while waiting.
		if( RankManager.bWaitAnswer == false && m_Spin )
		{
			G5_OneLobby.inst.DestroyObj( m_Spin );
		}

		return;
	}

	// 줄 하나 설정처리
	private void SetLine( int idx, long m_MemberNo, string strName, string strScore, string strRank, bool bPhotoShow, string strImagePath )
	{

		// An index outside 0 to ListSize-1 is ignored.
		if( idx < 0 || idx >= ListSize )
		{
			return;
		}

		m_List[idx].m_MemberNo	= m_MemberNo;

		// 처리
		if( m_List[idx].m_Name != null )
		{
			m_List[idx].m_Name.Text = strName;
		}
		if( m_List[idx].m_Score != null )
		{
			m_List[idx].m_Score.Text = strScore;
		}
		if( m_List[idx].m_Rank != null )
		{
			m_List[idx].m_Rank.Text = strRank;
		}
		if( m_List[idx].m_Photo != null )
		{
			m_List[idx].m_Photo.gameObject.SetActiveRecursively( bPhotoShow );
			m_List[idx].m_Photo.SetImagePath( strImagePath );
		}
	}

	public override void Update()
	{
		// 연결이 끊어진 경우 처리
		if( RankManager.bWaitAnswer == true &&
			ST<G5_NetMgr>.inst().IsConnectGameServer() == false )
		{
			// A lost game-server connection during a wait is handed to RankManager and the page is
			// redrawn at once, so the spinner and cover reflect it.
			RankManager.SetDisconnectServer();
			RefreshPage();
		}

		// The null check keeps this to one spinner per wait.
		if( RankManager.bWaitAnswer == true && m_Spin == null )
		{
			m_Spin = G5_OneLobby.inst.CreateObj_KeepPos( "effect_prefab/", "com_spin3" );
		}
	}

	void ClearText()
	{
		for( int i = 0; i < ListSize; ++i )
		{
			SetLine( i, 0, "", "", "", false, "" );
			m_btnDetail[i].gameObject.SetActiveRecursively( false );
		}
	}

	public override void NetworkUpdate( ref PACKET _ReceivedPacket )
	{
		// 공통 부분부터 처리 --;
		RankManager.NetworkUpdate( ref _ReceivedPacket );

		// UI 부분 처리 --;
		ushort _status = _ReceivedPacket.GetPtcl();

		ANS_DUNGEON_MAX_POINT_INFO ansMaxPointInfo;
		switch( _status )
		{
			// 최대점수 얻어옴.
			case ( int )PROTOCOL.C2G_ANS_DUNGEON_MAX_POINT_INFO : 
			{
				ansMaxPointInfo = new ANS_DUNGEON_MAX_POINT_INFO( ref _ReceivedPacket );
				// A failed reply leaves m_MaxMeter unchanged, but the own-range request below is
				// still made either way.
				if( ansMaxPointInfo.AnsCode == 0 )
				{
					GlobalMyInfo.m_MaxMeter = ansMaxPointInfo.Dg_Win_lose;
				}

				// 서버에서 안주지만, 처리 위해서 여기서 '완료를 나 혼자' 만들어서 호출
				G5_rank_ui_bt_my();
				
			}
			break;
			// 내 랭킹: one row for each depth of my region, with my rank there.
			case ( int )TALTETIA_GAME_PROTOCOL.PTCL_ANS_RANK_MY_INFO :
			{
				ANS_RANK_MY_INFO ansMyInfo = new ANS_RANK_MY_INFO( ref _ReceivedPacket );
				RankManager.m_MyRank.m_nScore = ( RankManager.m_eRankMode == enumRankMode.MULTI_RANK ) ? ansMyInfo.WinCnt : ansMyInfo.Meter;
				RankManager.SetNormalMyRank( ref m_MyInfoText );
				for( int i = 0; i < RankManager.m_maxDepth; ++i )
				{
					SetLine( i, GlobalMyInfo.m_MemberNo, DataManager.GetRegionName( RankManager.GetLocalCode( ( enumAddressDepth )i ) ),
							 RankManager.GetScoreString( ansMyInfo.nRank[i] ), "", false, "" );
				}
				m_nCurListCount = RankManager.m_maxDepth;
				RankManager.bWaitAnswer = false;
			}
			break;
		}

		RefreshPage();
	}

	// 내 정보 표시
	public void G5_rank_ui_bt_my()
	{
		RankManager.ClearStartPos();
		RankManager.m_eButtonType = enumRankRange.ME;
		RankManager.m_eDetailDepth = enumAddressDepth.MAX_DEPTH;

		RankManager.SetCurPageSize( ListSize );

		SendReqRank();
	}

	// 친구
	public void G5_rank_ui_bt_friend()
	{
		RankManager.ClearStartPos();
		RankManager.m_eButtonType = enumRankRange.FRIEND;
		RankManager.m_eDetailDepth = enumAddressDepth.MAX_DEPTH;

		// The friend range pages by PageSize (4), while the own and local ranges ask for ListSize
		// (5) rows.
		RankManager.SetCurPageSize( PageSize );

		// Zeroing the count here keeps the detail buttons of the previous range's rows hidden
		// until the friend reply arrives.
		m_nCurListCount = 0;

		SendReqRank();
	}

	// 우리 지역
	public void G5_rank_ui_bt_town()
	{
		RankManager.ClearStartPos();
		RankManager.m_eButtonType = enumRankRange.LOCAL;
		RankManager.m_eDetailDepth = enumAddressDepth.MAX_DEPTH;

		RankManager.SetCurPageSize( ListSize );

		SendReqRank();

		SetMyRankInfo( StringMgr.GetDesc( 70000160 ) );
	}

	// 상세정보
	public void G5_rank_ui_bt_detail( enumAddressDepth _eDepth )
	{
		// The drill-down is ignored while IsPopup_by3GCheck returns true.
		if( G5_OneLobby.inst.IsPopup_by3GCheck() == true ) return;

		RankManager.m_eDetailDepth = _eDepth;

		RankManager.SetCurPageSize( PageSize );

		SendReqRank();
	}

	// Left
	public void G5_rank_ui_bt_left()
	{
		TurnPage( false );
	}

	// Right
	public void G5_rank_ui_bt_right()
	{
		TurnPage( true );
	}

	// A friend page is turned and asked again, as in the nonstop waiting room; a region's page is
	// redrawn by MovePage from the list already received, as asking again would start it over at
	// the first page.
	private void TurnPage( bool _Right )
	{
		if( RankManager.m_eButtonType == enumRankRange.FRIEND )
		{
			if( RankManager.MoveFriendPage( _Right ) == true )
			{
				SendReqRank();
			}
		}
		else if( RankManager.MovePage( _Right ) == true )
		{
			RefreshPage();
		}
	}
	
	
	//-------------------------------------------------------------------------------------------
	// 인터페이스 -> 상단 이벤트랭킹 사격형 이벤트 함수
	public void ChangeButton_Non_Multi()
	{
		m_btnFriend.Value	= false;
		m_btnMe.Value		= true;
		m_btnTown.Value		= false;

		// 멀티 또는 싱글 설정
		int nValue = ( RankManager.m_eRankMode == enumRankMode.NONE_STOP_RANK ) ? 0 : 1;

		// 금일 이벤트 랭킹 , 총 이벤트 랭킹(GIve Me Five)
		m_sprMulti.SetCurFrame( nValue );
	}

	// 정보 셋팅
	public void SetMyRankInfo( string _str )
	{
		m_MyInfoText.Text = _str;
	}

	
	// FULL(전체) NONE_SCROLL(랭킹서버) 전환 함수 
	public void G5_rank_ui_bt_title()
	{
		// 전환
		int nValue = ( RankManager.m_eRankMode == enumRankMode.NONE_STOP_RANK ) ? 0 : 1;

		// The mode toggles between the enumRankMode values 1 and 0. ChangeButton_Non_Multi then
		// maps it back to the title frame the same way.
		RankManager.m_eRankMode = ( enumRankMode )nValue;

		RankManager.m_eDetailDepth = enumAddressDepth.MAX_DEPTH;
		RankManager.m_eButtonType = enumRankRange.ME;
		RankManager.ClearStartPos();

		SendReqRank();

		// 멀티 또는 싱글?
		ChangeButton_Non_Multi();
	}

	// 정보 내기	( _Index : 0 ~ 3 )
	public void G5_rank_ui_sta_hsp( int _Index )
	{
		// 범위 밖이면 나가쇼
		if( _Index < 0 || _Index >= G5_OneLobbyRanking.PageSize )
		{
			// Only the first PageSize rows (0 to 3) are accepted here, even though ListSize is 5.
			return;
		}
		// 번호가 없음 나가쇼
		if( m_List[_Index].m_MemberNo == 0 )
		{
			return;
		}
	}

	// 랭킹리스트 요청함수
	public void SendReqRank()
	{
		// The refresh right after sending lets the waiting state take effect: the cover is dropped
		// now and Update adds the spinner.
		RankManager.SendReqRank();
		RefreshPage();
	}
}
