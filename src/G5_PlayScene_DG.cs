/*
 * Runs the single-player stage mode. Start2 loads the first map and the map for stage 2, and
 * Initialize builds the board, camera, bells, UI, timer, meter and hints before switching to
 * Loading. UpdateState then dispatches each frame on the shared GameStateMgr state, and all
 * gameplay actions go through m_pCommandList. Clear waits for queued commands to finish, then
 * queues item throwing and the next stage and returns to Play. TimeUp moves to GameOver, and
 * NextScene counts m_PeriodTime down before going to the result screen.
 */
using UnityEngine;

//------------------------------------------------------------------
// 싱글 Escape모드 PlayScene
    //초기화
    //스테이지 호출통합 -> 정리
    //메터기
//------------------------------------------------------------------
					
public class G5_PlayScene_DG : G5_PlayScene
{
	/// <summary>
	/// Code of the map that follows the present stage, also stored in GlobalMyInfo.
	/// </summary>
	protected uint m_NextMapCode;

	/// <summary>
	/// Starts at 1 and is read back from the block manager on each Clear.
	/// </summary>
	protected int m_PresentStage;

	#region Awake, Start, Update
	public G5_PlayScene_DG()
	{

	}

	public override void Start2()
	{
		m_IsInitialize = true;

		OnPause(false);

		// 기본적으로 처음 위치를 받아온다.
		ST<InstantPrefabMgr>.inst().Initialize( ST<G5_Global>.inst().m_InitializePos_Block );//초기 생성위치

		m_pCommandList = new CommandList();
		m_pCommandList.Initialize();

		GlobalMyInfo.CurrentMapCode = ST<G5_Global>.inst().StartMapCode_DG; 
		MapData_DG data = DataManager.GetMapData_DG( GlobalMyInfo.CurrentMapCode );
		m_CurrentMapCode = data.MapCode;

		string current_mapname = data.M_strMapFile;

		m_PresentStage = 1;

		// The next map is looked up by stage number (present + 1), and both map files are handed
		// to the block manager together.
		GlobalMyInfo.m_NextMapCode_DG = DataManager.GetNextMapCode_ByStage_DG( m_PresentStage+1 );
		m_NextMapCode = GlobalMyInfo.m_NextMapCode_DG;
		MapData_DG next_data = DataManager.GetMapData_DG( m_NextMapCode );
		string next_mapname = next_data.M_strMapFile;

		Initialize(current_mapname, next_mapname);
	}

	private void Initialize(	string _MapName, string _NextMapName)
	{
		// 시작위치, Map리소스, 블럭매니저 초기화
		G5_BlockMgr.Initialize(	ST<G5_Global>.inst().m_InitializePos_Block,_MapName,_NextMapName, true);
		// 초기 위치 계산한 화각영역 계산
		G5_PlayCamera.Initialize_LimitRect( G5_Global.m_TotalCountWidth, G5_Global.m_TotalCountHeight );
		G5_PlayCamera.Recovery_InitialPos();

		ST<G5_IgnoreBlockList>.inst().initialize( G5_Global.m_TotalCountWidth, G5_Global.m_TotalCountHeight );

        G5_PlayCamera.M_Enable = false;

		// 종 초기화
		m_pBellMgr = ST<G5_BellManager>.inst();
		m_pBellMgr.Initialize_DG();
		// Every item slot is emptied, then filled with the same default item code that the UI is
		// also initialized with.
		m_pBellMgr.PopItem_All();

		// 기본 아이템
		int item = 40500000;// 초기화 
		
		for( int i = 0 ; i < m_pBellMgr.M_MaxItemCount ; ++i )
		{
			m_pBellMgr.PushItem( item );
		}

		// UI 초기화
		BalanceData data = DataManager.GetBalanceData();
		G5_GameUI.Initialize(  40500000u
									, data.Mix_Count
									, data.Hint_Count
									, m_pBellMgr.M_MaxBellGage 
									, data.NoMove_DelayTime
								);

		// 커맨드 등록.. ---------
		G5_GameUI.SetCommandList(ref m_pCommandList );			// ui업데이트

		G5_GameUI.SetMaxItemCount( m_pBellMgr.M_MaxItemCount );
		
		// 타이머 초기화
		//----------------------
		uint LimitTime = DataManager.GetMapData_DG( GlobalMyInfo.CurrentMapCode ).Ending_SecTime;
		G5_GameUI.InitRemainTime_Max( (int)LimitTime );
		// The timer and item buttons stay disabled until play starts.
		G5_GameUI.EnableTimer( false );
		//----------------------

		// 아이템 버튼 비활성화
		G5_GameUI.EnableItemButtons( false ); // 게임시작하기전..

		// 미터기
		G5_GameUI.SetMaxMeter_DG( (uint)GlobalMyInfo.m_MaxMeter );
		// The clear meter is computed only after the block manager has loaded the map.
		G5_BlockMgr.m_GameLib.CalculationClearMeter_DG();
		G5_GameUI.SetPresentMeter_DG( (uint)G5_BlockMgr.m_GameLib.m_ClearMeter_DG );

		// 게임 라이브러리 - 커맨드 리스트 등록
		G5_BlockMgr.m_GameLib.SetCommandList(ref m_pCommandList );

		ST<G5_RemainBoardMgr>.inst().DestroyAll();

		// 힌트 초기화
		G5_HintMgr.DestroyAll();
		G5_HintMgr.Initialize(ref m_pCommandList);

		// 모든 설정 끝 : 라 상태를 변경
		GameStateMgr.SetState( GameStateMgr.eState.Loading );
	}
	#endregion

	#region state
	//-----------------------------------------------
	protected override void UpdateState_Ready()
	{
		enum_G5_Explosion_Code block_State = G5_BlockMgr.CheckAllExplosionCheck(true);

		// When the ready board already has explosions, serial explosion and then drag-down refill
		// are queued, so blocks are removed before the board is refilled.
		if(block_State == enum_G5_Explosion_Code.eG5_Explosion_Success)
		{
			ICommand command = new Command_BlocksSerialExplosioning();
			m_pCommandList.pushClass( command );

			command = new Command_BlocksDragDownAndRegening( ref m_pCommandList, false);
			m_pCommandList.pushClass( command );//재생성한다
		}

		base.UpdateState_Ready();
	}

	protected override void UpdateState()
	{
		switch( GameStateMgr.State )
		{
			case GameStateMgr.eState.Loading:
				UpdateState_Loading();
				break;

			case GameStateMgr.eState.Ready:
				UpdateState_Ready();
				break;//로딩 끝나면 레디로 들어옴

			case GameStateMgr.eState.Play:
				UpdateState_Play();
				break;

			case GameStateMgr.eState.TimeUp:
				UpdateState_TimeUp();
				break;

			case GameStateMgr.eState.GameOver:
				UpdateState_GameOver();
				break;

			case GameStateMgr.eState.Clear:
				UpdateState_Clear();
				break;

			case GameStateMgr.eState.NextScene:
				{
					// m_PeriodTime must be set before this state is entered; it is counted down
					// each frame before the game ends and the result screen opens.
					m_PeriodTime -= Time.deltaTime;

					if( m_PeriodTime <= 0f )
					{
						GlobalMyInfo.OnGameEnd();
						G5_OneLobby.inst.GameToResult_DG();
					}
				}
				break;
		}
	}
	#endregion

	#region update
	protected override void UpdateState_TimeUp()
	{
		if( GameStateMgr.State == GameStateMgr.eState.Clear
			|| GameStateMgr.State == GameStateMgr.eState.GameOver
			|| GameStateMgr.State == GameStateMgr.eState.NextScene
			)
			return;

		Vector3 vec = new Vector3();
		vec = G5_PlayCamera.M_CurrentPosition;

		ST<InstantPrefabMgr>.inst().push_ByPos( "effect_prefab/g5_timeup", vec, false );

		// Gives the time-up effect 1.2 seconds, and new commands are blocked from then on.
		m_PeriodTime = 1.2f;

		m_pCommandList.m_EnablePush = false;

		GameStateMgr.SetState( GameStateMgr.eState.GameOver );
	}

	protected override void UpdateState_Clear()
	{
		if( GameStateMgr.State == GameStateMgr.eState.TimeUp
			|| GameStateMgr.State == GameStateMgr.eState.GameOver
			|| GameStateMgr.State == GameStateMgr.eState.NextScene
			)
			return;

		// Clear waits while a throw, next-stage, drag-down or explosion command is still queued,
		// so the transition runs only once the board has settled.
		foreach( var pClass in m_pCommandList.GetCommandList() )
		{
			if( pClass is Command_ThrowItem || pClass is Command_Go_NextStage || pClass is Command_BlocksDragDownAndRegening || pClass is Command_BlocksSerialExplosioning )
				return;
		}

		// 타임리밋 끄기
		G5_GameUI.EnableTimer( false );

		// Pushing is re-enabled before the throw-item and next-stage commands are queued in that
		// order, then the state returns to Play.
		m_pCommandList.m_EnablePush = true;
		m_pCommandList.pushClass( new Command_ThrowItem( ref m_pCommandList ) );
		
		//현재 스테이지에 맞게 스테이지 넘기기 

		m_pCommandList.pushClass( new Command_Go_NextStage( ref m_pCommandList ) );
		m_PresentStage = G5_BlockMgr.GetPresentStage();
		GameStateMgr.SetState( GameStateMgr.eState.Play );
		G5_PlayCamera.M_Enable = false;
	}
	#endregion

	public override void __Debug_ClearStage()
	{
		// 클리어 이벤트
		m_pCommandList.pushClass( new Command_ChangeGameState( GameStateMgr.eState.Clear, 0f ) );
	}

	protected override void __DebugTest()
	{
		if( !Application.isEditor )
			return;

		base.__DebugTest();

		// Editor only: F2 clears the stage when the command queue is empty, and T resets the time
		// limit to five seconds.
		if( Input.GetKeyUp(KeyCode.F2) && m_pCommandList.countOfQueue() == 0 )
		{
			__Debug_ClearStage();
		}

		if( Input.GetKeyUp(KeyCode.T) )
		{
			G5_GameUI.InitRemainTime_Max( 5 );
		}

	}
}
