/*
 * Keeps the on-screen blocks of a match-three board in step with the G5_Lib game library. The
 * library decides swaps, explosions, drops and regeneration, and the static methods here turn its
 * output into lists of G5_Block_HD movement records and update the block GameObjects to match.
 * Block objects move between per-sort spare pools, the on-field list (searched by cell index) and
 * per-column regen lists that feed new blocks in from above. PreLoad, then Initialize (which loads
 * the map, sets up the library and allocates the regen lists and copied board), then
 * MakeSpareBlock must run before gameplay calls, because block creation needs both the spare lists
 * and the Mgr_Block parent; Release returns and destroys everything. Further methods slide the
 * present stage out and the next stage in for the scrolling mode, count goals, reuse delete
 * effects and install equipment items, all through the same static state.
 */
using UnityEngine;
using System.Collections.Generic;

#region Description
	/*
	 * 
	 * 오브젝트를 생성하고 이동을 담당하는 매니저 클래스이다.
	 * 
	 */
#endregion
public class G5_BlockMgr : MonoBehaviour {
	// stage2 에서 현재 의미하는 목표 갯수 : 이게 0되면 성공.
	public static uint	mRemainBoardCount;
	/// <summary>
	/// Client copy of the library board, indexed [row, column] and allocated by Initialize.
	/// DoDrageDown2 predicts a drop on it, and IsSame_Client_Lib compares it back against the
	/// library.
	/// </summary>
	private static G5_Board[,]	m_copyedBoard;
	/// <summary>
	/// Screen-centre cell index, set in Initialize. InsertToRegen uses it as both start and end of
	/// the extra move it queues when asked.
	/// </summary>
	private static G5_IPos		m_CenterScreenIPos;
	/// <summary>
	/// Base position for blocks taken from the spare pool. Initialize stores the given position
	/// with the block prefab's z added, and getSpare places every fetched block at it.
	/// </summary>
	public static Vector3		m_vInitializeBlockPos;

	/// <summary>
	/// One goal cell: its grid point and whether its clearing has already been counted against
	/// mRemainBoardCount.
	/// </summary>
	public class GoalCount{
		public POINT m_pt;	// 셀에 해당하는 위치
		/// <summary>
		/// Set once by refresh_RemainCountUntilGoal when the cell's board turns eG5_Board_None3, so
		/// each cell lowers the counter at most once.
		/// </summary>
		public bool m_IsClearBoard;
	}

	/// <summary>
	/// Guard so PreLoad builds the spare lists only on its first call.
	/// </summary>
	private static bool m_PreLoadSpare = false;
	public static G5_Lib					m_GameLib = new G5_Lib();					// ..::라이브러리 핸들러::..
	/// <summary>
	/// Map loader. Initialize has it load one map, or the present and next maps in nonstop mode.
	/// </summary>
	private static G5Map_Tool				m_G5Map = ST<G5Map_Tool>.inst();							// ..::맵 관리자::..
	// Swap가능한지를 결정하는 변수.
	public static bool						m_EnableSwap = true;
	/// <summary>
	/// Goal cells gathered by collect_GoalCount or collect_GoalCount_DG.
	/// refresh_RemainCountUntilGoal pushes markers in this order.
	/// </summary>
	public static List<GoalCount>	m_vGoalPoints = new List<GoalCount>();

	/// <summary>
	/// Blocks currently on the board. GetBlock finds them by a linear search on their stored cell
	/// index, and pushBlockToField refuses a second block with the same index.
	/// </summary>
	public static List<GameObject> m_FieldList = new List<GameObject>();
	/// <summary>
	/// One list per column, created in Initialize. InsertToRegen fills it and
	/// SortRegenBlocksByIndexY empties it after emitting movement records.
	/// </summary>
	public static List<GameObject>[]	m_RegenList = null;
	/// <summary>
	/// Spare pools indexed by the integer value of enum_G5_Block, 19 lists created by PreLoad.
	/// insertToSpare and returnToSpare append to them, and getSpare removes from the front.
	/// </summary>
	private static List<GameObject>[]	m_SpareList = null;

	// 넉큐트, 디 게이지 로그라이크 인 경우들에 사용되는 것들
	public static List<GameObject> m_MoveList_DG = new List<GameObject>();

	/// <summary>
	/// Scene object named Mgr_Block, found in Initialize; every block created for the spare pool is
	/// parented under it.
	/// </summary>
	private static GameObject m_Mgr_Block = null;
	/// <summary>
	/// Scene object Mgr_Spare, looked up by name or taken from block_prefeb/Mgr_Spare by PreLoad.
	/// </summary>
	private static GameObject m_Mgr_Spare = null;
	/// <summary>
	/// Stored delete effects that MakeDelEffect reuses and Release destroys.
	/// </summary>
	private static List<CEffectData> m_DelEffList = new List<CEffectData>();

	/// <summary>
	/// Tears down all blocks. Blocks in the field, regen and move lists are first handed back
	/// through returnToSpare, and Clear_SpareList then destroys every pooled object, so that order
	/// leaves each block destroyed rather than kept. The spare lists stay allocated and
	/// m_PreLoadSpare stays true, so a later PreLoad call does nothing.
	/// </summary>
	public static void Release()
	{
		// 필드에 있는 블럭 삭제
		int nFieldListCnt = m_FieldList.Count;
		for (int i = 0; i < nFieldListCnt; i++) {
			GameObject fieldBlock = m_FieldList[i];
			returnToSpare(ref fieldBlock);
		}
		m_FieldList.Clear();

		// 재생성을 기다리고 있는 블럭 삭제
		for (int i = 0; i < G5_Global.m_TotalCountWidth; i++) {
			// Reads m_RegenList, which exists only after Initialize has run.
			int nCount = m_RegenList[i].Count;
			if(nCount == 0)	continue;
			List<GameObject> tList = m_RegenList[i];
			for (int j = 0; j < nCount; j++) {
				GameObject regenBlock = tList[j];
				returnToSpare(ref regenBlock);
			}
			m_RegenList[i].Clear();
		}

		// 이동을 명령한 모든 블럭 삭제.
		int nMoveListCnt = m_MoveList_DG.Count;
		for (int i = 0; i < nMoveListCnt; i++) {
			GameObject moveBlock = m_MoveList_DG[i];
			returnToSpare(ref moveBlock);
		}
		m_MoveList_DG.Clear();

		// 소여 항목 삭제.
		Clear_SpareList();

		// 보관되어 있던 이펙트 삭제.
		foreach (CEffectData data in m_DelEffList)
		{
			GameObject.Destroy(data.gameObject);
		}
		m_DelEffList.Clear();

	}
	/// <summary>
	/// Prepares the spare pool once. It finds Mgr_Spare in the scene or, when absent, takes it from
	/// PreLoadMgr and names it, then creates 19 empty lists, one per block sort value.
	/// </summary>
	public static void PreLoad() 
	{
		if(m_PreLoadSpare) return;

		// 블럭의 모태가 될 바탕을 셋팅하자.
		m_Mgr_Spare = GameObject.Find("Mgr_Spare");	
		if(m_Mgr_Spare == null)
		{
			m_Mgr_Spare = ST<PreLoadMgr>.inst().GetData("block_prefeb/Mgr_Spare");
			m_Mgr_Spare.name = "Mgr_Spare";
		}

		// 라이브러리의 Max갯수를 셋팅
		// 모든 블럭이 소여에 있다는 상정하에 코딩되어있다.
		// 혹시라도 거기에서 종속되도록 코딩된 곳이 있다면 이 숫자를 바꿔줘야 할 것이다.
		m_SpareList = new List<GameObject>[19];
		// The count 19 has to match Clear_SpareList and cover every enum_G5_Block value used as an
		// index by insertToSpare, returnToSpare and getSpare.
		for (int i = 0; i < 19; i++) {
			m_SpareList[i] = new List<GameObject>();
		}

		m_PreLoadSpare = true;
	}

	/// <summary>
	/// Plays a delete effect at a position, reusing a stored one when possible. A stored entry is
	/// reused only when its name matches and its script reports bDead. It is then moved, its sound
	/// is played or muted according to the sound setting, its animation is rewound and replayed,
	/// and ReAlive is called. Otherwise a new effect is spawned through InstantPrefabMgr and kept
	/// only when its script has bRemainEffect set and the store holds six or fewer entries.
	/// </summary>
	public static void MakeDelEffect( string _DeleteFileName, Vector3 position)
	{
        // 동일 효과의 이펙트가 존재한다면
        if (m_DelEffList.Count > 0)
        {
            foreach (CEffectData data in m_DelEffList)
            {
                // 한번 사용해서 딜리트자가 죽은탓에 딜리트콜을 받앗거나 하면 더이상 재탈생 하지 않는다.
                if (data.strName == _DeleteFileName && data.script.bDead)
                {
                    // Only a finished (bDead) instance is taken, so an effect still running is not
                    // moved away.
                    data.gameObject.transform.position = position;
                    // 사운드가 있다면 재생한다.
                    if (data.gameObject.audio)
                    {
						// The mute flag is set both ways, so a reused effect stays silent when
						// sound is off.
						if (GlobalMyInfo.mSoundOn)
						{
							data.gameObject.audio.mute = false;
	                        data.gameObject.audio.Play();
						}
						else
							data.gameObject.audio.mute = true;
                    }
                    Animation _aniEffect = (Animation)(data.gameObject.GetComponent(typeof(Animation)));

                    if (_aniEffect != null)
                    {
                        _aniEffect.Rewind();
                        _aniEffect.Play();
                    }
                    data.script.ReAlive();
                    // Returns right after the first reuse, so one call shows exactly one effect.
                    return;
                }
            }
        }


		// 보관된 이펙트의 갯수가 6개를 넘게 들어가있는 경우에는 쓰고 보관하지 않는다.
		if (m_DelEffList.Count > 6)
		{
			// This branch runs once seven effects are stored. The effect still plays, but its
			// bRemainEffect flag is cleared and nothing is added, so the store never grows past
			// seven.
			GameObject tempObj = ST<InstantPrefabMgr>.inst().push_ByPos(_DeleteFileName, position, false);
			// push_ByPos can return null; no effect is then shown or stored.
			if(tempObj == null)										return;
			DestroyMySelf temp_script = (DestroyMySelf)tempObj.GetComponent(typeof(DestroyMySelf));
			if (temp_script != null && temp_script.bRemainEffect) temp_script.bRemainEffect = false;
		}
		else
		{
			GameObject tempObj = ST<InstantPrefabMgr>.inst().push_ByPos(_DeleteFileName, position, false);
			if(tempObj == null)										return;
			DestroyMySelf temp_script = (DestroyMySelf)tempObj.GetComponent(typeof(DestroyMySelf));
			// Only effects with bRemainEffect set are recorded for reuse.
			if (temp_script != null  && temp_script.bRemainEffect)
			{
				CEffectData data = new CEffectData();
				data.gameObject		= tempObj;
				data.script			= temp_script;
				data.strName		= _DeleteFileName;
				m_DelEffList.Add(data);
			}
		}
		return;
	}

	/// <summary>
	/// Spawns the bomb effect at a cell, choosing the prefab variant from
	/// G5_GameUI.m_RareGoldenBell.
	/// </summary>
	public static void MakeBomb(POINT Index)
	{
		if((G5_GameUI.m_RareGoldenBell == false))
		  ST<InstantPrefabMgr>.inst().push_ByIndex("effect_prefab/g5_bomb_ef_0", Index);
		else
		  ST<InstantPrefabMgr>.inst().push_ByIndex("effect_prefab/g5_bomb_ef_1", Index);
	}
	/// <summary>
	/// Creates one block for the pool. The prefab id comes from G5_BlockNameRule for the sort and
	/// the current block set, and the object from PreLoadMgr. The block is reset, given index
	/// (-1,-1), named Spare_ plus the sort number, parented under m_Mgr_Block and parked in its
	/// sort's spare row. PreLoad (for m_SpareList) and Initialize (for m_Mgr_Block) must have run
	/// first.
	/// </summary>
	static void insertToSpare(enum_G5_Block _Sort)
	{
		
		// Sort를 이용해서 블럭의 id를 결정하고
		// resources에서 해당 파일을 가저오자.
		enum_G5_Block sort = _Sort;
		string tempstring = ST<G5_BlockNameRule>.inst().getBlockID(sort, G5_GameUI.m_BlockSetNum);
		GameObject tempObj = ST<PreLoadMgr>.inst().GetData((string)tempstring);

		// Object를 생성하고, 컴포넌트를 가저오자.
		// Spare_Number.. 라는 이름을 부쳐주고, 소여 목록에 조건없이 삽입해준다.
		// 소여에서 생성하는 코드를 갖고와서 얼다 같은지 검사해본다.
		G5_Attribute_Block temp_com = tempObj.GetComponent<G5_Attribute_Block>();
		
		temp_com.Initialize();
		temp_com.SetIndex(-1,-1);
		temp_com.m_Sort = sort;
		tempObj.name = "Spare_" + (int)sort;

		// 부모 셋팅
		if (tempObj.transform.parent != m_Mgr_Block.transform)
			tempObj.transform.parent = m_Mgr_Block.transform;

		// 위치 셋팅
		tempObj.transform.position = Vector3.zero;

		// 픽셀 좌표 셋팅
		temp_com.SetPos(10f + m_SpareList[(int)sort].Count * G5_Global.m_GapX*(-1), 30f + ((int)sort) * G5_Global.m_GapY*(-1), -10f);

		// The pool count is read before this Add, so the new spare sits at x = 10 - count*GapX, y
		// = 30 - sort*GapY, z -10. For example, the third spare of sort 2 (count 2 beforehand)
		// goes to (10 - 2*GapX, 30 - 2*GapY). returnToSpare uses the same layout.
		m_SpareList[(int)sort].Add(tempObj);
	}

	/// <summary>
	/// Fills the spare pools in advance. It makes three passes over the sorts from eG5_Block_1
	/// while the int value stays below 6, then three passes from eG5_Block_Lightning while it stays
	/// below 13, so each of those sorts starts with three spares. getSpare creates blocks of any
	/// other sort on demand.
	/// </summary>
	public static void MakeSpareBlock()
	{
		for (int i = 0; i < 3; ++i) 
		{
			// 스페셜챌린지에서 인데는 Lightning, TimeUp, BlueBox 가 스페어 목록에 존재하지 않는다.
			for (enum_G5_Block sort = enum_G5_Block.eG5_Block_1; (int)sort < 6; sort = sort + 1) 
			{	
				// 소여 목차에 블럭을 삽입한다.
				insertToSpare(sort);
			}
		}

		// 아이템은 삽입을 한번만 해준다.
		for (int i = 0; i < 3; ++i)
		{
			for (enum_G5_Block sort = enum_G5_Block.eG5_Block_Lightning; (int)sort < 13; sort = sort + 1) 
			{	
				// 소여 목차에 블럭을 삽입한다.
				insertToSpare(sort);
			}
		}
	}

	// 초기 위치와, 맵정보 NickBlockTest/list/ 에서 맵정보 가저옴.
	public static void Initialize(Vector3 _Initialzie_Pos, string _MapName, string _NextMapName, bool _IsNonstop)
	{
		// Sets up a stage in a fixed order. It empties the field, goal and move lists, loads the
		// map(s), creates one regen list per column, finds Mgr_Block, derives the spawn position
		// and sets the centre index. It then initialises the library with its counts and hint,
		// gathers goals, refreshes the remaining count, allocates the copied board and runs the
		// equipment checks. Goal collection reads library boards, so it has to follow the library
		// Init.
		if(m_FieldList.Count != 0)
			m_FieldList.Clear();

		if(m_vGoalPoints.Count != 0)
			m_vGoalPoints.Clear();

		if (m_MoveList_DG.Count != 0)
			m_MoveList_DG.Clear();
		
		if (_IsNonstop)
		{
			m_G5Map.Load_PresentMap_DG( _MapName );
			m_G5Map.Load_NextMap_DG( _NextMapName );
		}
		else
		{
			m_G5Map.Load(				_MapName );
		}
		
		// Regen 배열 초기화 
		m_RegenList = new List<GameObject>[G5_Global.m_TotalCountWidth];
		for (int i = 0; i < G5_Global.m_TotalCountWidth; i++) {
			m_RegenList[i] = new List<GameObject>();
		}

		m_Mgr_Block = GameObject.Find("Mgr_Block");

		string sTempName = ST<G5_BlockNameRule>.inst().getBlockID(enum_G5_Block.eG5_Block_1, 0);
		// The block template is loaded from Resources only to read its prefab z.
		GameObject pTempBlockObj = (GameObject)Resources.Load(sTempName);

		// 입력 받는 초기 위치값을 벡터로 저장.
		m_vInitializeBlockPos = new Vector3();
		m_vInitializeBlockPos = _Initialzie_Pos;
		// The prefab's z is added to the caller's z; for example, an initial z of 1 and a prefab z
		// of -2 give a spawn z of -1.
		m_vInitializeBlockPos.z = m_vInitializeBlockPos.z + (float) pTempBlockObj.transform.position.z;

		// 스크린 중앙 인덱스 셋팅
		m_CenterScreenIPos = new G5_IPos();
		POINT _CenterScreenIndex = ST<G5_Global>.inst().GetCenterIndex();
		m_CenterScreenIPos.SetIndex(_CenterScreenIndex);		


        // Nonstop mode uses Init_DG and hint caller code 2; the normal path uses Init and code 1.
        if( _IsNonstop == true )
        {
			m_GameLib.Init_DG();
			m_GameLib.InitCount();

			UpdateCaculationHint(2);
        }
        else
        {
            m_GameLib.Init();
			m_GameLib.InitCount();
			
			UpdateCaculationHint(1);
        }

		if(_IsNonstop)
			collect_GoalCount_DG();
		else
			collect_GoalCount();

		refresh_RemainCountUntilGoal();

		// Allocated in [height, width] order to match the m_copyedBoard[y, x] indexing elsewhere.
		// Initialize_NextStage_DG later resets these cells with Init instead of reallocating them.
		m_copyedBoard = new G5_Board[G5_Global.m_TotalCountHeight, G5_Global.m_TotalCountWidth];
		for (int tempy = 0; tempy < G5_Global.m_TotalCountHeight; tempy++)
			for (int tempx = 0; tempx < G5_Global.m_TotalCountWidth; tempx++)
				m_copyedBoard[tempy, tempx] = new G5_Board();

		G5_EquipSkill_ByEmblemCode temp_equip = ST<G5_EquipSkill_ByEmblemCode>.inst();
		temp_equip.__GetAllOfItem();
		temp_equip.Inspect_CreationEquipItemByMyEmblem();
	}

	/// <summary>
	/// Scans m_FieldList in order and returns the first block whose stored index equals (_Width,
	/// _Height), or null when none matches. Every swap check, swap and break goes through this
	/// search.
	/// </summary>
	public static GameObject GetBlock(int _Width, int _Height, bool IsErrorCheck)
	{
		GameObject getBlockObj = null;
		if(m_FieldList != null)
		{
			int nCount = m_FieldList.Count;
			for (int i = 0; i < nCount; i++)
			{
				GameObject tTempObj = m_FieldList[i];
				G5_Attribute_Block tBat =  tTempObj.GetComponent<G5_Attribute_Block>();

				if(tBat.m_Index.m_Height == _Height && tBat.m_Index.m_Width == _Width)
				{
					getBlockObj = tTempObj;
					break;
				}
			}
		}
		else
		{
			ST<Util>.inst().Log("fieldlist == null");
		}
		return getBlockObj;
	}
	public static GameObject GetLayer(int _Width, int _Height)
	{
		// Layer objects are found by scene name: prefix, then row, an underscore, then column.
		// Column 5, row 3 is therefore looked up as prefix + "3_5", and the result is null when no
		// such object exists.
		string searchobjectname = ST<G5_Global>.inst().NameOfField_Layer + _Height + "_" + _Width;
		GameObject Layer = GameObject.Find(searchobjectname);
		return Layer;

	}
	public static GameObject GetBoard(int _Width, int _Height)
	{
		// Same naming rule as GetLayer, with the board prefix.
		string searchobjectname = ST<G5_Global>.inst().NameOfField_Board + _Height + "_" + _Width;
		GameObject Board = GameObject.Find(searchobjectname);
		return Board;
	}
	public static GameObject GetBlock(POINT _pt, bool _IsErrorCheck)
	{
		return GetBlock(_pt.m_Width, _pt.m_Height, _IsErrorCheck);
	}
	public static GameObject GetBoard(POINT _pt)
	{
		return GetBoard(_pt.m_Width, _pt.m_Height);
	}
	public static GameObject GetLayer(POINT _pt)
	{
		return GetLayer(_pt.m_Width, _pt.m_Height);
	}

	/// <summary>
	/// Adds a block to the field unless another field block already holds the same cell index. In
	/// that case it sends a client error with the coordinates and leaves the list unchanged. The
	/// block's index must be set before the call, as Change_Block does.
	/// </summary>
	public static void pushBlockToField(ref GameObject _Object)
	{
		G5_Attribute_Block tAttBlock = _Object.GetComponent<G5_Attribute_Block>();
		int y = tAttBlock.m_Index_y;
		int x = tAttBlock.m_Index_x;
		
		int nFiledListCount = m_FieldList.Count;
		for (int i = 0; i < nFiledListCount; i++)
		{
			GameObject tTempObj = m_FieldList[i];
			G5_Attribute_Block tBat =  tTempObj.GetComponent<G5_Attribute_Block>();

			if(tBat.m_Index.m_Height == y && tBat.m_Index.m_Width == x)
			{
				ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_already in Field !! Error : y : " + y + ", x" + x);
				return ;
			}
		}
		m_FieldList.Add(_Object);
	}

	/// <summary>
	/// Removes the block only if it is listed; for a block not on the field it does nothing.
	/// </summary>
	private static void removeBlockfromField(ref GameObject _Object)
	{
		if(m_FieldList.Contains(_Object))
			m_FieldList.Remove(_Object);
	}

	/// <summary>
	/// Clears every cell of the grid: each block found is taken off the field and returned to the
	/// spare pool without a break effect. Only blocks whose stored index falls inside the grid are
	/// reached.
	/// </summary>
	public static void popBlockfromField_All()
	{
		int max_width = G5_Global.m_TotalCountWidth;
		int max_height = G5_Global.m_TotalCountHeight;
		POINT temp_point = new POINT(0,0);
		// The byte counters assume both grid dimensions are below 256.
		for(byte i = 0; i < max_height; i++)
		{
			for(byte j = 0; j < max_width; j++)
			{
				temp_point.m_Width = j;
				temp_point.m_Height = i;
		
				GameObject tempObj2 = GetBlock(temp_point, false);
				if(tempObj2)
				{
					removeBlockfromField(ref tempObj2);
					returnToSpare(ref tempObj2);
				}
			}											
		}
	}
	/// <summary>
	/// Does for one cell what popBlockfromField_All does: no break effect, and the block goes
	/// straight back to the pool.
	/// </summary>
	public static void PopBlockFromField(POINT _Index)
	{
			GameObject tempObj2 = GetBlock(_Index, true);
			if(tempObj2)
			{
				removeBlockfromField(ref tempObj2);
				returnToSpare(ref tempObj2);
			}
	}

	// 블럭을 파괴하고, 파괴 연출도 한다.
	public static void Break_Block(POINT _Index, bool _DefaultEffect)
	{
		GameObject tempObj2 = GetBlock(_Index, true);
		if(tempObj2)
		{
			G5_Attribute_Block tattBlock = tempObj2.GetComponent<G5_Attribute_Block>();
			// Break runs while the block still has its field state. returnToSpare afterwards
			// re-initialises the component and resets its index to (-1,-1).
			tattBlock.Break(_DefaultEffect);

			removeBlockfromField(ref tempObj2);
			returnToSpare(ref tempObj2);
		}
	}
	
	// 블럭을 파괴하고, 파괴 연출도 한다.
	public static void Break_ThrowBlock(GameObject _ThrowBlockObj, bool _DefaultEffect)
	{
		// Same as Break_Block, but it matches the exact GameObject instead of a cell index, for
		// callers that hold the object rather than its cell.
		GameObject tempObj2 = GetThrowBlock(_ThrowBlockObj, true);
		if(tempObj2)
		{
			G5_Attribute_Block tattBlock = tempObj2.GetComponent<G5_Attribute_Block>();
			tattBlock.Break(_DefaultEffect);

			removeBlockfromField(ref tempObj2);
			returnToSpare(ref tempObj2);
		}
	}


	// 던지는 객체로만 되어있는 함수
	public static GameObject GetThrowBlock(GameObject _Object, bool IsErrorCheck)
	{
		// Identity search of m_FieldList that returns null on a miss. With IsErrorCheck, each null
		// entry met during the scan and a final miss are reported through SendNOTIFY_CLIENT_ERROR.
		GameObject getBlockObj = null;
		if(m_FieldList != null)
		{
			int nCount = m_FieldList.Count;
			for (int i = 0; i < nCount; i++)
			{
				GameObject tTempObj = m_FieldList[i];

				if(IsErrorCheck)
				{
					// NULL 검사
					if(tTempObj == null)
						ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("----pObj == null---------------- GetBlock Error : Obj : " + _Object.name);
				}
				if(_Object == tTempObj)
				{
					getBlockObj = tTempObj;
					break;
				}
			}
			if(IsErrorCheck)
			{
				// NULL 검사
				if(getBlockObj == null)
					ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(m_FieldList.Count + " G5_Log_ Nulllllllllllllll : "+_Object.name);
			}

		}
		else
		{
			ST<Util>.inst().Log("fieldlist == null");
		}
		return getBlockObj;
	}

	// 해당 비드에 블럭 교환 (채워지고, 블럭 깨는 부분 연출 없음.)
	public static void Change_Block(POINT _pt, enum_G5_Block _Sort)
	{
		// 원래 있던 블럭은 깨야 한다.
		GameObject tempTargetObj = GetBlock(_pt, false);
		// Removing the old block first lets pushBlockToField's duplicate-index check accept the
		// new block. Break_Block is called without the default effect.
		if(tempTargetObj)
			Break_Block(_pt,false);

		// 소여로 부터 블럭을 가저옴.
		GameObject tempObj = getSpare(_Sort);

		// 가저온 블럭의 Index와 포지션값을 셋팅해줌.
		G5_Attribute_Block tempAttBlock = tempObj.GetComponent<G5_Attribute_Block>();
		// The index is set first, then the screen position from that index, then the field
		// registration, which reads the index set here.
		tempAttBlock.SetIndex(_pt);
		tempAttBlock.SetPos_ByIndex(_pt);

		// 화면상 블럭 배열에 추가.
		pushBlockToField(ref tempObj);
	}

	// regen된 블럭 리스트를 총괄하는 list 에 object를 넘김.
	public static void pushBlockToMove(ref GameObject _Object)
	{
		// Adds with no duplicate check; Release returns everything in this list to the pool.
		m_MoveList_DG.Add(_Object);
	}
	
	// 이동블럭 관리 리스트 초기화.
	public static void ClearMoveList()
	{
		m_MoveList_DG.Clear();
	}

	#region 화면단 포지션 계산관련 유틸리티
		// 블럭의 방향을 인자로 넘기면서 다음 좌표를 가저옴
		public static void GetIndexByDirection(POINT _CurrentIndex, out POINT _Next, enum_G5_Move_Direction _Dir)
		{
			// Up gives a smaller height index and Down a larger one; Left and Right change the
			// width the same way. For example, (3,4) with Down gives (3,5). Any other direction
			// returns the same cell.
			POINT Next_Point = new POINT(_CurrentIndex.m_Width, _CurrentIndex.m_Height);
			switch( _Dir ){
				case enum_G5_Move_Direction.eG5_Move_Direction_Up:	Next_Point.m_Height--;	break;
				case enum_G5_Move_Direction.eG5_Move_Direction_Down:Next_Point.m_Height++;	break;
				case enum_G5_Move_Direction.eG5_Move_Direction_Left:Next_Point.m_Width--;	break;
				case enum_G5_Move_Direction.eG5_Move_Direction_Right:Next_Point.m_Width++;	break;
				default:																	break;
			}
			_Next = Next_Point;
		}

		/// <summary>
		/// Returns false as soon as any position in the library's check-explosion list is in
		/// G5_IgnoreBlockList, and true otherwise, including when that list is empty.
		/// </summary>
		public static bool CheckSwap_ByIgnoreList()
		{
			bool bResult = true;
			int nExplosionCnt = m_GameLib.GetCheckExplosionList().Count;
			for (int i = 0; i < nExplosionCnt; i++)
			{
				POINT pt = new POINT(
				m_GameLib.GetCheckExplosionList()[i].m_bPosWidth
				,m_GameLib.GetCheckExplosionList()[i].m_bPosHeight);

				if(ST<G5_IgnoreBlockList>.inst().find(pt))
				{
					bResult = false;
					break;
				}
			}
			return bResult;
		}

		// Swap가능 여부 판단 (Swap success, Fail, swap Able)
		public static SwapResult CheckSwap(byte _IndexX, byte _IndexY, enum_G5_Move_Direction _Direction, System.Byte btCaller)
		{
			// Each failed check returns Swap_Unable: a layer object on the target cell, a missing
			// block on either cell, or either cell in the ignore list. Passing them gives
			// Swap_Able. The result becomes Swap_Success only when the library accepts the swap
			// and none of its check-explosion positions is ignored.
			SwapResult SResult = SwapResult.Swap_Unable;

			POINT _CurrentIndex = new POINT(_IndexX, _IndexY);
			POINT _Next;
			GetIndexByDirection(_CurrentIndex, out _Next, _Direction);

			GameObject Layer = GetLayer(_Next);
			
			if(Layer != null)
				return SResult;

			GameObject Block1 = GetBlock(_CurrentIndex,false);
			GameObject Block2 = GetBlock(_Next,false);

			if(Block1 == null)
				return SResult;
			if(Block2 == null)
				return SResult;

			if(ST<G5_IgnoreBlockList>.inst().find(_CurrentIndex)
				|| ST<G5_IgnoreBlockList>.inst().find(_Next)
				)
				return SResult;

			SResult = SwapResult.Swap_Able;

			// The library takes height before width. Because of the && short-circuit, the
			// ignore-list check runs only after the library reports success.
			if(m_GameLib.CheckBoardSwap((byte)_CurrentIndex.m_Height, (byte)_CurrentIndex.m_Width, _Direction) == enum_G5_Swap_Code.eG5_Swap_Success &&
				CheckSwap_ByIgnoreList()
			   )
				SResult = SwapResult.Swap_Success;

			
			return SResult;
		}

		/// <summary>
		/// Appends one G5_Block_HD per explosion position, using the first nCnt entries. Positions
		/// already in _pList are skipped, including ones added earlier in this same call. Each new
		/// record is marked for immediate action, and the hint manager is told about the exploded
		/// cell; skipped duplicates get no hint call.
		/// </summary>
		private static void Collect_ExplosionList(ref List<G5_Block_HD> _pList, List<G5_BoardPosition> _pExplosionList, int nCnt)
		{
			List<G5_BoardPosition> tempList = _pExplosionList;
			
			for(int i=0; i < nCnt; i++)
			{
				bool IsLog = false;
				// Linear duplicate check, so a cell listed in both the normal and the ice list
				// still yields one record.
				foreach(G5_Block_HD temp in _pList)
				{
					if(temp.m_Index.m_Width == tempList[i].m_bPosWidth && temp.m_Index.m_Height == tempList[i].m_bPosHeight)
						IsLog = true;
				}
				if(IsLog == true)
					continue;
				
				byte tempWidth = tempList[i].m_bPosWidth;
				byte tempHeight = tempList[i].m_bPosHeight;
				enum_G5_Block tempSort = tempList[i].m_eBlock;
				G5_HintMgr.CheckExplodeHint(tempWidth, tempHeight);
				
				POINT Index = new POINT();
				Index.m_Width = tempWidth;
				Index.m_Height = tempHeight;

				G5_IPos tPos = new G5_IPos(Index);
				G5_Block_HD tBHD = new G5_Block_HD(tPos.Index, tempSort, true);
				_pList.Add(tBHD);
			}			
		}
		
		// 매치해서 필드에서 사라질 블럭들의 리스트 수집
		public static void Collect_MBE_List(ref List<G5_Block_HD> _pList, out List<G5_Block_HD> _pMadeItemList)
		{
			// Leaves _pMadeItemList null when the library plans no items. Otherwise it builds one
			// record per item. Each exploding record whose cell appears in an item's collected
			// list has its index and end point moved to the item's cell and loses immediate
			// action. Only the first item whose collected list contains the record applies,
			// because the inner loop breaks on a match.
			__LogBHD(ref _pList, "Collect_MBE_List");
			
			_pMadeItemList = null;
			int nMakeItemCount = m_GameLib.GetMakeItemList().Count;
			
			if(nMakeItemCount != 0)
			{
				_pMadeItemList = new List<G5_Block_HD>();
				for(int i = 0 ; i < nMakeItemCount ; i++)
				{
					G5_BoardItemPosition temp = m_GameLib.GetMakeItemList()[i];
					POINT _Index = new POINT( temp.m_bPosWidth, temp.m_bPosHeight);

					G5_Block_HD blockhd = new G5_Block_HD(_Index, temp.m_eBlock, true);
					
					_pMadeItemList.Add(blockhd);
				}

				// 새롭게 만들어진 아이템이 있는 칸들에 항목이 있다면 있는 항목을 수정한다.
				// 수정해야할 점은 사라짐 과정이 있어야 하며, 새롭게 만들어진 아이템이
				// 사라진 블럭들의 Index를 사용하면서 이동을 해야 할 것이다.
				foreach (G5_Block_HD item in _pList)
				{
					for(int i = 0 ; i < nMakeItemCount ; i++)
					{
						bool bReasonExplode = false;

						G5_BoardItemPosition tempPos = m_GameLib.GetMakeItemList()[i];
						POINT MadeIndex = new POINT(tempPos.m_bPosWidth, tempPos.m_bPosHeight);


						int Count = tempPos.M_CollectedList.Count;
						for (int j = 0; j < Count; j++)
						{
							POINT temp = tempPos.M_CollectedList[j];
							if(item.m_Index == temp)
							{ 
								// 이 아이템에는 새롭게 만들어진 아이템의 index를 셋팅하면서 진행해야 할 것이다.
								item.m_Index = MadeIndex;
								item.m_End.SetIndex(MadeIndex);
								item.m_ImmediatelyAction = false;
								bReasonExplode = true;
								break;
							}
						}
						if(bReasonExplode)
							// 만약 이 블럭으로 인해서 Explode가 진행중이라면 더이상 고려하지 않는다.
							break;
					}
				}
			}
		}
		
		// 블럭 폭팔
		public static void DoExplosion(ref List<G5_Block_HD> _pList, out List<G5_Block_HD> _pBonusList, ref int _ComboCount, out List<G5_Block_HD> _pMadeItemList)
		{
			// 라이브러리에 다 밀어버리고, 라이브러리의 출력값을 수집해서 리턴해줌
			m_GameLib.BoardExplosion(false);
			// BoardExplosion must run before the combo count and the lists are read, since all of
			// them come from library state.
			_ComboCount = m_GameLib.m_CurrentComboCount;

			// _pBonusList stays null unless the library flags a combo explosion, so callers must
			// handle null.
			_pBonusList = null;

			if(m_GameLib.m_bComboExplosionCheck == true)
			{
				_pBonusList = new List<G5_Block_HD>();
				Collect_ExplosionList(ref _pBonusList, m_GameLib.GetComboBonus_ExplosionList(), m_GameLib.GetComboBonus_ExplosionListCount());
				Collect_ExplosionList(ref _pBonusList, m_GameLib.GetComboBonus_IceExplosionList(), m_GameLib.GetComboBonus_IceExplosionListCount());
			}
			
			// Normal, then ice explosions go into the caller's list; Collect_ExplosionList drops
			// cells present in both.
			Collect_ExplosionList(ref _pList, m_GameLib.GetExplosionList(), m_GameLib.GetExplosionListCount());
			Collect_ExplosionList(ref _pList, m_GameLib.GetIceExplosionList(), m_GameLib.GetIceExplosionListCount());

			Collect_MBE_List(ref _pList, out _pMadeItemList);
		}

		/// <summary>
		/// Re-runs the library's all-explosion check for chain reactions, then collects results the
		/// way DoExplosion does, without combo bonus lists. A failure code is only reported;
		/// collection still runs on whatever lists the library holds.
		/// </summary>
		public static void DoSerialExplosion(ref List<G5_Block_HD> _pList, out List<G5_Block_HD> _pMadeItemList)
		{
			{	// 다시 한번 연쇄 폭발 체크를 한다.
				enum_G5_Explosion_Code ExplosionCode = m_GameLib.AllExplosionCheck(true);
				if (enum_G5_Explosion_Code.eG5_Explosion_Fail == ExplosionCode)
				{
					ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("DoSerialExplosion eG5_Explosion_Fail");
				}
			}
			
			Collect_ExplosionList(ref _pList, m_GameLib.GetExplosionList(), m_GameLib.GetExplosionListCount());
			Collect_ExplosionList(ref _pList, m_GameLib.GetIceExplosionList(), m_GameLib.GetIceExplosionListCount());

			Collect_MBE_List(ref _pList, out _pMadeItemList);
		}

		// 폭발 이후에 전체 폭발이 체크되도록 코딩한 함수. 공용 코딩이므로 수정하지 말 것.
		public static enum_G5_Explosion_Code CheckAllExplosionCheck(bool IsItemExplosion)
		{
			return m_GameLib.CheckAllExplosionCheck();
		}
		
		// 재생성
		public static void DoRegen(ref List<G5_Block_HD> _pList, bool _IsSomeAction)
		{
			// The library regen runs first. Each regen position then takes a spare of the matching
			// sort into its column's regen list, the columns are turned into movement records, and
			// the remaining-goal count is refreshed last.
			m_GameLib.BoardRegen();

			for(int i=0; i < m_GameLib.GetRegenList().Count; ++i)
			{
				G5_BoardPosition temp = m_GameLib.GetRegenList()[i];
				InsertToRegen(temp.m_bPosWidth, temp.m_bPosHeight, temp.m_eBlock, _IsSomeAction);				
			}
			// 재생성 블럭 이동 OP 삽입
			SortRegenBlocksByIndexY(ref _pList, _IsSomeAction);
			refresh_RemainCountUntilGoal();	// 스테이지 페이즈 2 에서의 남은 카운팅에 해당하는 보드
		}

		// 블럭 섞기.
		public static void DoMix(ref List<G5_Block_HD> _pList)
		{
			m_GameLib.BlocksMix();
			GetBlockList_ByGameLib(ref _pList, true);
		}

		// 블럭 재생성에 필요한 데이터를 모아두는 곳
		private static void InsertToRegen(int _Index_X, int _Index_Y, enum_G5_Block _Sort, bool _IsSomeAction)
		{
			// The block gets its final cell index now; SortRegenBlocksByIndexY sets its screen
			// position later. With _IsSomeAction, a centre-to-centre move at speed 5 is queued
			// first.
			GameObject regenObj = getSpare(_Sort);
			if(regenObj)
			{
				G5_Attribute_Block tAtt = regenObj.GetComponent<G5_Attribute_Block>();
				tAtt.SetIndex(_Index_X, _Index_Y);


				if (_IsSomeAction)
				{
					AddDestination_ByIndex(ref regenObj, m_CenterScreenIPos, m_CenterScreenIPos, 5.0f, false);
				}

				// Grouped by column (_Index_X) so each column can be stacked separately.
				m_RegenList[_Index_X].Add(regenObj);
			}
		}
		
		// 블럭 재생성을 실시할 y축 순서대로 소팅한다. 위치셋팅 되어 있는 부분도 있다.
		private static void SortRegenBlocksByIndexY(ref List<G5_Block_HD> _pList, bool _IsSomeAction)
		{
			Vector3 tempPos;
			tempPos = new Vector3();
			// For each column, after sorting with Block_Comparer, the block at position nCnt of
			// nCount starts offset in y by (nCount - nCnt)*GapY from the row-0 position, so they
			// enter stacked. With three blocks the offsets are 3, 2 and 1 GapY. Each block is
			// marked regenerated, placed at its start and given a record from start to its cell,
			// and the column list is then emptied.
			Block_Comparer cmp = new Block_Comparer();

			for (int i = 0; i < G5_Global.m_TotalCountWidth; i++)
			{
				if (m_RegenList[i].Count == 0) continue;
				// y 인덱스 내림차순으로 블럭을 정렬한다.
				m_RegenList[i].Sort(cmp);
				int nCount = m_RegenList[i].Count;
				int nCnt = 0;
				foreach (GameObject tmpObject in m_RegenList[i])
				{
					G5_Attribute_Block att = tmpObject.GetComponent<G5_Attribute_Block>();
					G5_IPos pos = new G5_IPos();
					G5_IPos endPos = new G5_IPos();
					POINT temp = att.m_Index;
					pos.SetIndex(temp.m_Width, 0);

					pos.Pos.y = pos.Pos.y + ((nCount-nCnt)*G5_Global.m_GapY);
					endPos.SetIndex(temp);
					att.SetRegenerate(true); // 재생성했음, 인덱스 갱신 가능

					if (_IsSomeAction)
					{
						// With _IsSomeAction the start equals the end, so the block appears at its
						// cell without falling.
						pos.Pos = endPos.Pos; // Gap없이 바로 자리 잡게한다.
					}


					tempPos.x = pos.Pos.x;
					tempPos.y = pos.Pos.y;
					// The z combines m_vInitializeBlockPos.z with the object's current z.
					tempPos.z = m_vInitializeBlockPos.z + (float) tmpObject.transform.position.z; // position.z go 의 z 값 강제입력 

					att.SetPos(tempPos.x, tempPos.y, tempPos.z);

					// 재생성한 블럭에서 발생할 출력 목록을 갱신한다.
					_pList.Add(new G5_Block_HD(tmpObject, pos, endPos, endPos.Index, att.m_Sort, false));

					nCnt++;
				}
				// Emptied so that the next DoRegen starts with no leftover blocks in this column.
				m_RegenList[i].Clear();
			}
		}
	#endregion
	// 스왑 관련
		// 위에서 갖고온 명령을 라이브러리 내부 옵젝에 적용시키고, 화면단에서도 옵젝들을 갖고오고, 부가적인 값들을
		// 변환해주는 함수.
		public static void DoRollBack(ref List<G5_Block_HD> _pList, int _IndexX, int _IndexY, enum_G5_Move_Direction _Direction)
		{
			// Undoes the last swap in the library, then emits two records that move the blocks at
			// the two cells into each other's cell, just as DoSwap does. If either block is
			// missing, a log line is written and nothing is added.
			m_GameLib.BoardRollBack();
			
			POINT _Index = new POINT(_IndexX, _IndexY);
			POINT _NextIndex;
			
			GetIndexByDirection(_Index, out _NextIndex, _Direction);

			

			G5_IPos _Start = new G5_IPos( _Index.m_Width, _Index.m_Height);
			G5_IPos _NextStart = new G5_IPos( _NextIndex.m_Width, _NextIndex.m_Height);

			

			GameObject _CurrentBlock =	GetBlock(_Index, false);
			GameObject _NextBlock =		GetBlock(_NextIndex, false);

			if(_CurrentBlock == null)
			{
				ST<Util>.inst().Log("  DoRollBack _CurrentBlock == null ");
				return;
			}
			if(_NextBlock == null)
			{
				ST<Util>.inst().Log("  DoRollBack  _NextBlock == null");
				return;
			}

			G5_Block_HD _Block_HD_Current	= new G5_Block_HD(_Start, _NextStart, _NextIndex, _CurrentBlock.GetComponent<G5_Attribute_Block>().m_Sort, false);
			G5_Block_HD _Block_HD_Next		= new G5_Block_HD(_NextStart,_Start, _Index, _NextBlock.GetComponent<G5_Attribute_Block>().m_Sort, false);

			_pList.Add(_Block_HD_Current);
			_pList.Add(_Block_HD_Next);
		}
		
		// 실제 명령을 수행하는 함수 ( DoRollBack 도 이와 같은 명령 수행)
		public static void DoSwap(ref List<G5_Block_HD> _pList, int _IndexX, int _IndexY, enum_G5_Move_Direction _Direction)
		{
			// The library takes (row, column) while this method takes (x, y), hence the reversed
			// arguments.
			m_GameLib.BoardSwap((byte)_IndexY, (byte)_IndexX, _Direction);
			
			POINT _Index = new POINT(_IndexX, _IndexY);
			POINT _NextIndex;

			GetIndexByDirection(_Index, out _NextIndex, _Direction);

			G5_IPos _Start = new G5_IPos( _Index.m_Width, _Index.m_Height);
			G5_IPos _NextStart = new G5_IPos( _NextIndex.m_Width, _NextIndex.m_Height);

			

			// Nothing in this method changes the field blocks' stored indices, so the lookups find
			// the blocks still registered at the two cells.
			GameObject _CurrentBlock =	GetBlock(_Index, false);
			GameObject _NextBlock =		GetBlock(_NextIndex, false);

			if(_CurrentBlock == null)
			{
				ST<Util>.inst().Log("  DoSwap _CurrentBlock == null ");
				return;
			}
			if(_NextBlock == null)
			{
				ST<Util>.inst().Log("  DoSwap  _NextBlock == null");
				return;
			}

			// Each record runs from its own cell to the other cell and carries the destination as
			// the block's new index.
			G5_Block_HD _Block_HD_Current	= new G5_Block_HD(_Start, _NextStart, _NextIndex, _CurrentBlock.GetComponent<G5_Attribute_Block>().m_Sort, false);
			G5_Block_HD _Block_HD_Next		= new G5_Block_HD(_NextStart, _Start, _Index, _NextBlock.GetComponent<G5_Attribute_Block>().m_Sort, false);

			_pList.Add(_Block_HD_Current);
			_pList.Add(_Block_HD_Next);
		}
	
	#region 마우스가 누른 화면좌표의 유효성 판단
		// 입력 받은 좌표가 유효한 곳이라면 true
		public static bool IsCorrectPos(float _Screen_X, float _Screen_Y)
		{
			// The position counts as valid when G5_IPos.PosToIndex can map the point, with z
			// forced to 0, to a cell; its result is returned unchanged.
			G5_IPos CorrectnessOfPos = new G5_IPos();
			Vector3 _Position = new Vector3(_Screen_X,_Screen_Y,0);
			return CorrectnessOfPos.PosToIndex(_Position);
			
		}
	#endregion
	
	#region 블럭을 부시는 부분!을 맡는 함수
		/// <summary>
		/// A layer on the cell takes the hit, and only the layer breaks. Without a layer, the
		/// board's Break is called once, provided the board object has a board component.
		/// </summary>
		public static void Break_Here(POINT _Index)
		{
			GameObject _Layer = GetLayer(_Index);
			if(_Layer)
			{
				G5_Attribute_Layer _attLayer = _Layer.GetComponent<G5_Attribute_Layer>();
				_attLayer.Break();
			}
			else
			{
				GameObject _Board = GetBoard(_Index);
				G5_Attribute_Board _attBoard = _Board.GetComponent<G5_Attribute_Board>();
				if(_attBoard)
					_attBoard.Break();
			}
		}
		/// <summary>
		/// Unlike Break_Here, a bomb hits every level of the cell. The layer breaks, the block is
		/// destroyed through Break_Block, and the board's Break is called once per step of its
		/// m_State, so a board with state 3 gets three Break calls. The count is taken from m_State
		/// when the loop starts.
		/// </summary>
		public static void Bombing(POINT _Index, bool _IsDefaultEffect)
		{
			GameObject _Layer = GetLayer(_Index);
			if(_Layer)
			{
				G5_Attribute_Layer _attLayer = _Layer.GetComponent<G5_Attribute_Layer>();
				_attLayer.Break();
			}

			GameObject _Block = GetBlock(_Index, false);
			if(_Block)
			{
				Break_Block(_Index, _IsDefaultEffect);
			}
			
			GameObject _Board = GetBoard(_Index);
			if(_Board)
			{
				G5_Attribute_Board _attBoard = _Board.GetComponent<G5_Attribute_Board>();
				if(_attBoard)
				{
					for (int i = _attBoard.m_State; i > 0;  --i) 
					{
						_attBoard.Break();
					}
				}
			}


		}
	#endregion
	// 게임 라이브러리에서 행해진 명령을 기반으로 객체들을 갖고오는 곳
		
		// 기존함수
		public static void GetBlockList_ByGameLib(ref List<G5_Block_HD> _pList, bool _IsStartFromCenterPos)
		{

			// Emits one record per cell where the library shows both a board and a block. With
			// _IsStartFromCenterPos, every block flies from the centre index to its cell;
			// otherwise it gets a record at its own cell.
			G5_IPos startPos = new G5_IPos();
			startPos.SetIndex(ST<G5_Global>.inst().GetCenterIndex());

			for(int i=0; i < G5_Global.m_TotalCountHeight; i++)
			{
				for(int j=0; j < G5_Global.m_TotalCountWidth; j++)
				{
					G5_Board tBoard = m_GameLib.GetBoard(j,i);

					if(tBoard.m_eBoard == enum_G5_Board.eG5_Board_None)
						continue;
					
					if(tBoard.m_eBlock == enum_G5_Block.eG5_Block_None)
						continue;
					
					POINT st = new POINT(j, i);
					// 중앙 스크린 인덱스에서 나오게
					if( _IsStartFromCenterPos == true)
					{
						G5_IPos endPos = new G5_IPos();
						endPos.SetIndex(st);
						_pList.Add(new G5_Block_HD(startPos, endPos, st, tBoard.m_eBlock, false));
					}// 자기 인덱스에서 나오게.
					else
					{	
						_pList.Add(new G5_Block_HD(st, tBoard.m_eBlock, false));
					}
					
				}// for
			}// for
		}
		
		// found map에서 더큐뜨 전용에서 호출하는 함수
		public static void DoDragDownAndRegen(ref List<G5_Block_HD> _pList, bool _IsSomeAction)
		{
			// Drop records go into the list first and regen records after them.
			DoDrageDown(ref _pList);
			DoRegen(ref _pList, _IsSomeAction);
		}
		
		// 라이브러리에 명령 내림.
		public static void DoDrageDown(ref List<G5_Block_HD> _pList)
		{
			// The library writes the drop records into _pList itself.
			m_GameLib.BoardDrop(ref _pList, -1);
			__LogField("before DoDragDown 000", false);
		}

		public static void DoDrageDown2(ref List<G5_Block_HD> _pList)
		{
			// Client-side drop that mirrors the library. It copies the library board, removes what
			// is about to explode, places planned items and lets blocks fall. It then runs the
			// library's own BoardDrop2 and compares both boards with IsSame_Client_Lib. The
			// records in _pList come from the client computation, not from the library.
			CopyBoardByLibBoard();
			__LogField("before DoDragDown 222", true);

			for (int y = 0; y < G5_Global.m_TotalCountHeight; y++)
			{
				for (int x = 0; x < G5_Global.m_TotalCountWidth; x++)
				{
					G5_Board tBoard = m_copyedBoard[y, x];
					if (tBoard.m_bExplosion)
					{	// 폭발 예정인 부분들을 인위적으로 damian 0 으로 바꿔준다. table 에서 블럭들이 빠져나가게 하기 위함이다.
						// An ice explosion clears both layer and block; an exploding box loses
						// only its layer and keeps its block; any other exploding cell loses only
						// its block.
						if (tBoard.m_bIceExplosion)
						{
							tBoard.m_eLayer = enum_G5_Layer.eG5_Layer_None;
							tBoard.m_eBlock = enum_G5_Block.eG5_Block_None;
						}
						else if (tBoard.m_eLayer == enum_G5_Layer.eG5_Layer_Box)
						{
							tBoard.m_eLayer = enum_G5_Layer.eG5_Layer_None;
						}
						else
						{
							tBoard.m_eBlock = enum_G5_Block.eG5_Block_None;
						}
					}
				}
			}
			
			// 폭발 예정인 boar 가 다 빠진 상태에서 아이템이 presentstage 에 존재하는지 확인
			DoSetItemBoard();

			// 폭발이 없는 copyed board 는 아래 연산에 영향을 주지 않을 것이다.
			int _EmptyCount = 0;
			for (int x = 0; x < G5_Global.m_TotalCountWidth; ++x)
			{
				// Columns are handled one at a time, rows from the second-lowest up to row 0, so
				// lower blocks settle before upper ones look for space. The bottom row is never a
				// source, and cells without a board, boxed cells and empty cells do not move.
				for (int y = G5_Global.m_TotalCountHeight - 2; y >= 0; y--)
				{
					G5_Board _CurrentCopyedBoard = m_copyedBoard[y, x];
					if (_CurrentCopyedBoard.m_eBoard == enum_G5_Board.eG5_Board_None)
						continue;
					if (_CurrentCopyedBoard.m_eLayer == enum_G5_Layer.eG5_Layer_Box)
						continue;
					if (_CurrentCopyedBoard.m_eBlock == enum_G5_Block.eG5_Block_None)
						continue;

					int _dropblock_height = GetNoneBlockIndex_UntilMaxHeight(x, y);
					// _Count is how many rows the block falls. On an 8-row column with rows 5 and
					// 6 empty and row 7 filled, the block at row 4 lands on row 6 (falls 2) and
					// its cell empties; the block at row 3 then lands on row 5.
					int _Count = _dropblock_height - y;

					if (_Count == 0)
						continue;

					// dropblock_height 비드엔 y 비드에 존재하는 블럭을 넣는다
					G5_Board _DropBoard = m_copyedBoard[_dropblock_height, x];
					// The landing cell takes the source's data, then only the source's block is
					// cleared; the source's board and layer values stay.
					_DropBoard.Set(_CurrentCopyedBoard);

					// y 비드엔 new_line 비드에 있는 block 을 넣는다. 비어있어야 하므로 스왑은 하지 않는다.
					// 비드 사이즈는 changesFirebase 시퀸스가 참조 하므로 그대로 둔다.
					_CurrentCopyedBoard.m_eBlock = enum_G5_Block.eG5_Block_None;

					G5_IPos _Start = new G5_IPos();
					G5_IPos _End = new G5_IPos();

					_Start.SetIndex(new POINT(x, y));
					_End.SetIndex(new POINT(x, _dropblock_height));

					// The record runs from the old cell to the landing cell and carries the
					// landing cell's block.
					_pList.Add(new G5_Block_HD(_Start, _End, _End.Index, _DropBoard.m_eBlock, false));

					_EmptyCount++;
				}
			}


			// The library's own drop runs after the client prediction so the two boards can be
			// compared.
			m_GameLib.BoardDrop2(-1);

			// 검사

			IsSame_Client_Lib();
		}

		// 아이템 생성 예정인 비드들을 m_copyedBoard 에 set 하고 그것에 다른 옵젝이 있다면 옵젝은 지운다.
		public static void DoSetItemBoard()
		{
			// Writes each item the library plans to make into m_copyedBoard. The cell gets the
			// item's block, loses its empty and explosion marks and becomes installable, and a box
			// layer is removed when the block value lies between 7 and 18. DoDrageDown2 calls this
			// after it has cleared the exploding cells.
			int _Height = 0;
			int _Width = 0;
			enum_G5_Block _Block = enum_G5_Block.eG5_Block_None;
			foreach (G5_BoardPosition item in m_GameLib.GetMakeItemList())
			{
				_Height = item.m_bPosHeight;
				_Width = item.m_bPosWidth;
				_Block = item.m_eBlock;
				
				m_copyedBoard[_Height, _Width].m_eBlock = _Block;
				// 클라이언트에선 _copyedBoard 를 변경하므로 초장에 -1행에 있던 정보등이 사라진다.
				// 따라서 _copyedBoard 자체에서 정보를 만든다.
				// isIceExplosion 은 아이템 생성 예정인 비드에서는 false 이다.

				m_copyedBoard[_Height, _Width].ClearEmpty();
				m_copyedBoard[_Height, _Width].ClearExplosion();
				m_copyedBoard[_Height, _Width].m_eInstall = enum_G5_Install.eG5_Install_Possible;
				// 아이템이 블럭 폭발로 생성됐다 -> 레이어 없음으로 바꿔줘야 한다.
				if (6 < (int)m_copyedBoard[_Height, _Width].m_eBlock &&
                    (int)m_copyedBoard[_Height, _Width].m_eBlock < 19 &&
					m_copyedBoard[_Height, _Width].m_eLayer == enum_G5_Layer.eG5_Layer_Box)
				{
					m_copyedBoard[_Height, _Width].m_eLayer = enum_G5_Layer.eG5_Layer_None;
				}
				// changefirebase sequence 가 예정 블럭을 구할 때 블럭과 레이어가 둘다 있으면 블럭만 구한다.
			}
		}

		// 현 제거예정 비드부터 최대 _y 까지 제거된 검은 비드에 해당하는 index.y 를 반환한다.
		public static int GetNoneBlockIndex_UntilMaxHeight(int _x, int _y)
		{
			// Walks down the column (increasing y) from the cell below _y and returns the last
			// empty playable cell reached, or _y itself when the cell directly below is blocked.
			// Boardless cells are passed over without ending the walk, so a block can fall past a
			// hole, while a box layer or any block ends it. For example, with row _y+1 boardless,
			// row _y+2 empty and row _y+3 filled, the result is _y+2.
			int _result = _y;

            // index.x = _x 중 제거 예정 여부가 없어야 하는곳 까지 height 값을 반환
			for (int y = _y + 1; y < G5_Global.m_TotalCountHeight; ++y)
			{
				G5_Board _Board = m_copyedBoard[y, _x];
				if (_Board.m_eBoard == enum_G5_Board.eG5_Board_None)
					continue;
				if (_Board.m_eLayer == enum_G5_Layer.eG5_Layer_Box)
					break;
				if (_Board.m_eBlock != enum_G5_Block.eG5_Block_None)
					break;
                // y 가 .cs 에서 생성될 수 있는 최대 높이일 수도 있는 상황. for 에서 y == G5_Global.m_TotalCountHeight 시 for 종료 하므로
                // maxHeight 을 갱신할 필요는 없다.
				_result = y;
			}

			return _result;
		}

		/// <summary>
		/// Compares m_copyedBoard with the library cell by cell, checking block, then layer, then
		/// board. The first mismatch is reported with its coordinates and ends both loops, so at
		/// most one error is sent per call. Returns false on a mismatch and true otherwise.
		/// </summary>
		public static bool IsSame_Client_Lib()
		{
			// 이후 옵젝 움직이면서, 체크해본다.
			__LogField("after Check Lib", false);
			__LogField("after Check Copy",true);
			
			bool result = true;
			for(int y=0; y < G5_Global.m_TotalCountHeight; y++)
			{
				for(int x=0; x < G5_Global.m_TotalCountWidth; x++)
				{
					G5_Board _copyedBoard_ = m_copyedBoard[y, x];
					G5_Board _GameLib_ = m_GameLib.GetBoard(x, y);

					if(_copyedBoard_.m_eBlock != _GameLib_.m_eBlock)
					{
						ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_Block Different!!!!!!!!!!!!!!!!!! yx :"+y+"," + x + ",Lib : " + _GameLib_.m_eBlock + ",Client : " + _copyedBoard_.m_eBlock);
						result = false;
						break;
					}
					
					if(_copyedBoard_.m_eLayer != _GameLib_.m_eLayer)
					{
						ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_Layer Different!!!!!!!!!!!!!!!!!! yx :"+y+","+x);
						result = false;
						break;
					}

					if(_copyedBoard_.m_eBoard != _GameLib_.m_eBoard)
					{
						ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_Board Different!!!!!!!!!!!!!!!!!! yx :"+y+"," + x);
						result = false;
						break;
					}
				}
				if(result == false)
				{
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Only the Index of _Start and _End is used; positions are recomputed from those indices
		/// through fresh G5_IPos objects before the move is queued. A null block does nothing.
		/// </summary>
		public static void AddDestination_ByIndex(ref GameObject _pBlock, G5_IPos _Start, G5_IPos _End, float _Speed,  bool _ImmediatelyAction)
		{
			if (_pBlock == null) return;
			G5_IPos tempstart = new G5_IPos();
			G5_IPos tempend = new G5_IPos();

			tempstart.SetIndex(_Start.Index);
			tempend.SetIndex(_End.Index);
			AddDestination_ByPosition(ref _pBlock, tempstart.Pos, tempend.Pos, _Speed, _ImmediatelyAction);
			
		}

		public static void AddDestination_ByPosition(ref GameObject _pBlock, Vector3 _Start, Vector3 _End, float _Speed, bool _ImmediatelyAction)
		{
			// Queues a move on the block's G5_Attribute_Block; a null block does nothing.
			if (_pBlock == null) return;
			G5_Attribute_Block temp = _pBlock.GetComponent<G5_Attribute_Block>();
			temp.AddNext_ByPos(_Start, _End, _Speed, _ImmediatelyAction);
		}
		
		// 아이템 사용.
		public static void DoUseItem(ref List<G5_Block_HD> _pList, int _Width, int _Height, enum_G5_Block _Sort)
		{
			// eG5_Block_None selects the bomb, with 40500000 passed by default; with the rare
			// golden bell the value comes from item 40000014's data. Other sorts go to UseItem.
			// Unlike DoExplosion, planned items are not collected here.
			if(_Sort == enum_G5_Block.eG5_Block_None)
			{
				int iBombValue = 40500000;
				if( G5_GameUI.m_RareGoldenBell == true )
				{
					iBombValue = DataManager.GetItemData( 40000014 ).mValue;
				}
				m_GameLib.UseBomb( _Height, _Width, ( uint )iBombValue );
			}
			else
				m_GameLib.UseItem(_Height, _Width, _Sort, false);

			Collect_ExplosionList(ref _pList, m_GameLib.GetExplosionList(), m_GameLib.GetExplosionListCount());
			__LogBHD(ref _pList, "GetExplosionList");
			Collect_ExplosionList(ref _pList, m_GameLib.GetIceExplosionList(), m_GameLib.GetIceExplosionListCount());
			__LogBHD(ref _pList, "GetIceExplosionList");
		}

	#region 로그
		public static void __LogBHD(ref List<G5_Block_HD> _pList, string _description)
		{
			// 디버깅을 위해..
			if(ST< Util >.inst().IsLoging == false)
				return;
		}

		public static void __LogField(string _description, bool _IsCopyedBoard)
		{
			// 디버깅을 위해..
			if(ST< Util >.inst().IsLoging == false)
				return;
		}
	#endregion
	// 게임 개발 전용 : 보드를 복사해보자.
		public static void CopyBoardByLibBoard()
		{
			// Copies seven fields of every library cell into the client board, so m_copyedBoard
			// must already exist from Initialize.
			for (int y = 0; y < G5_Global.m_TotalCountHeight; y++)
				for (int x = 0; x < G5_Global.m_TotalCountWidth; x++)
					m_copyedBoard[y, x].Set(	m_GameLib.GetBoard(x, y).m_eInstall,
												m_GameLib.GetBoard(x, y).m_eBoard,
												m_GameLib.GetBoard(x, y).m_eLayer,
												m_GameLib.GetBoard(x, y).m_eBlock,
												m_GameLib.GetBoard(x, y).m_bExplosion,
												m_GameLib.GetBoard(x, y).m_bIceExplosion,
												m_GameLib.GetBoard(x, y).m_bEmpty);
		}

	// 레이아웃
		// 의존성風인< 소여블럭 >의 생성과, 소여로부터의 Load를 관리하는 함수.

		// 블럭을 Spare로 boaring 시킨다.
		public static void returnToSpare(ref GameObject _pObj)
		{
			// Puts a block back into its sort's pool; objects without a block component are
			// reported and ignored. After the block is added, every spare of that sort is laid out
			// again along its row (x = 10 - i*GapX) and set to the idle animation, so each return
			// walks the whole pool for that sort.
			G5_Attribute_Block _pAttBlock = _pObj.GetComponent<G5_Attribute_Block>();
			if (_pAttBlock == null)
			{
				ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(" Wrong Obj " + _pObj.name);
				return;
			}

			// 1. 블럭 소여 전용 초기화 함수
			// 2. 블럭 소여 등록
				int _Sort = (byte)_pAttBlock.m_Sort;
				// The sort was read just before this reset.
				_pAttBlock.Initialize();
				_pAttBlock.SetIndex(-1, -1);
				_pObj.name = "Spare_" + _Sort;
				_pObj.transform.position = Vector3.zero;
				
				// Added at the back while getSpare takes from the front, so pooled blocks are
				// reused oldest first.
				m_SpareList[_Sort].Add(_pObj);
			////////////////////////////////
			// 하이러기에를 정렬시키는 부분
				if (m_SpareList[_Sort].Count != 0)
				{
					int ccount = 0;
					foreach (GameObject _obj in m_SpareList[_Sort])
					{
						_pAttBlock = _obj.GetComponent<G5_Attribute_Block>();
						_pAttBlock.SetPos(10f + (ccount) * G5_Global.m_GapX*(-1), 30f + _Sort * G5_Global.m_GapY*(-1), -10f);
						_pAttBlock.SetAnimation("idle");					
						ccount++;
					}
				}
			
		}

		// Spare에 들어있는 블럭 초기화 및 Pool을 초기화
		private static void Clear_SpareList()
		{
			// Destroys every pooled object in all 19 sort lists and empties them; the lists
			// themselves remain.
			int nMaxCount = 19;
			for (int i = 0; i < nMaxCount; i++) {
				foreach (var item in m_SpareList[i])
				{
					GameObject.Destroy(item);
				}
				m_SpareList[i].Clear();
			}
		}

		// 소여로부터 갖고올 블럭들을 요청.. (의존성風 대상 : 라이브러리의 enum_G5_Block의 갯수에서 & Prefab.)
		public static GameObject getSpare(enum_G5_Block _Sort)
		{
			// Takes the front spare of the sort, first creating one through insertToSpare when the
			// pool is empty. It moves that spare to m_vInitializeBlockPos as its local position
			// and removes it from the pool. The remaining spares keep their row positions until
			// the next returnToSpare of that sort lays them out again.
			GameObject returnObj = null;

			int nSortIndex = (int)_Sort;

			// 소여가 비어있다면 만들어준다.
			if (m_SpareList[nSortIndex].Count == 0)
			{
				insertToSpare(_Sort);
			}

			// 소여로부터 가저온다.
			returnObj = m_SpareList[nSortIndex][0];			
			returnObj.transform.localPosition = m_vInitializeBlockPos;

			// 소여 리스트에서 뺀다.
			m_SpareList[nSortIndex].RemoveAt(0);

			return returnObj;
		}
	
	#region 힌트 섹션 부분 ( 목표카운팅 관련뿐 아니라, 아이템 효과 발생 관련 포함)
		// 유저가 어떤 선택을 할 때 이것저것 게산하는 부분.
		public static void UpdateCaculationHint(int nCaller)
		{
			// Caller codes used in this class: 1 from the normal Initialize, 2 from the nonstop
			// Initialize, 3 from Initialize_NextStage_DG.
			m_GameLib.UpdateCaculationHint(nCaller);
		}

		// 목표 성취를 위해 확보해야 하는 요소들을 한곳에 수집(확보해야 할 목표카운팅)
		public static void collect_GoalCount()
		{
			// Every cell whose board is neither eG5_Board_None nor eG5_Board_None3 becomes a goal,
			// and mRemainBoardCount is set to the number of such cells. A board that is already
			// None3 when collected never counts.
			m_vGoalPoints.Clear();
			mRemainBoardCount = 0;

			for(int i=0; i < G5_Global.m_TotalCountHeight; i++)
			{
				for(int j=0; j < G5_Global.m_TotalCountWidth; j++)
				{
					G5_Board _board = m_GameLib.GetBoard(j,i);
					
					if(_board.m_eBoard == enum_G5_Board.eG5_Board_None)
						continue;
					if(_board.m_eBoard == enum_G5_Board.eG5_Board_None3)
						continue;

					GoalCount tStruct = new GoalCount();
					tStruct.m_pt = new POINT(j, i);
					tStruct.m_IsClearBoard = false;
					++mRemainBoardCount;

					m_vGoalPoints.Add(tStruct);
				}
			}
		}

		/// <summary>
		/// Same as collect_GoalCount, but only columns below m_BackContinueLineWidth are scanned.
		/// </summary>
		public static void collect_GoalCount_DG()
		{
			m_vGoalPoints.Clear();
			mRemainBoardCount = 0;

			for(int i=0; i < G5_Global.m_TotalCountHeight; i++)
			{
				for(int j=0; j < ST< G5_Global >.inst().m_BackContinueLineWidth; j++)
				{
					G5_Board _board = m_GameLib.GetBoard(j,i);
					
					if(_board.m_eBoard == enum_G5_Board.eG5_Board_None)
						continue;
					if(_board.m_eBoard == enum_G5_Board.eG5_Board_None3)
						continue;

					GoalCount tStruct = new GoalCount();
					tStruct.m_pt = new POINT(j, i);
					tStruct.m_IsClearBoard = false;
					++mRemainBoardCount;

					m_vGoalPoints.Add(tStruct);
				}
			}
		}

		/// <summary>
		/// Marks goal cells whose board has become eG5_Board_None3, lowering mRemainBoardCount once
		/// per cell. When five or fewer remain, the markers are rebuilt: all are hidden, then every
		/// uncleared goal is pushed. If this call cleared a cell and 1 to 5 remain, a g5_left_N
		/// effect spawns at a fixed position and the clones for higher counts are destroyed. Going
		/// from 4 to 3 spawns g5_left_3 and removes g5_left_4(Clone) and g5_left_5(Clone) if found.
		/// </summary>
		public static void refresh_RemainCountUntilGoal()
		{
			if(m_vGoalPoints.Count == 0)
				return;
			
			// True once this call clears any cell, so the counter effect plays only when the count
			// changes.
			bool IsLastNumber = false;
			foreach (GoalCount item in m_vGoalPoints)
			{			
				G5_Board tBoard = m_GameLib.GetBoard(item.m_pt.m_Width, item.m_pt.m_Height);
				if(tBoard.m_eBoard == enum_G5_Board.eG5_Board_None3)
				{
					if(item.m_IsClearBoard == false)
					{
						--mRemainBoardCount;
						item.m_IsClearBoard = true;
						IsLastNumber = true;
					}
				}
			}
			uint tRemainCount = get_RemainCountUntilGoal();
			// Above five nothing is shown; at zero the markers are hidden and no counter effect
			// plays.
			if(tRemainCount > 5)
				return;
				
			ST<G5_RemainBoardMgr>.inst().HideAll();

			int nMax = get_GoalCount();
			for (int i = 0; i < nMax; i++)
			{
				GoalCount item = m_vGoalPoints[i];
				if(item.m_IsClearBoard)
					continue;

				ST<G5_RemainBoardMgr>.inst().push(item.m_pt);
			}

			if(0 < tRemainCount && tRemainCount <= 5 &&
				IsLastNumber
				)
			{
				ST<InstantPrefabMgr>.inst().push_ByPos("effect_prefab/g5_left_" + tRemainCount, new Vector3(-7.9f,5.1f,0), false);
				
				for (uint i = tRemainCount + 1; i <= 5; ++i)
				{
					string strtemp = "g5_left_" + i + "(Clone)";
					if(GameObject.Find(strtemp) != null)
						G5_OneLobby.inst.DestroyObj(GameObject.Find(strtemp));
				}
		
			}
		}

		public static uint get_RemainCountUntilGoal()
		{
			return mRemainBoardCount;
		}

		public static int get_GoalCount()
		{
			return m_vGoalPoints.Count;
		}
	#endregion

	#region 게임연출 관리. 화면 이동 관련 작업
		/// <summary>
		/// The present stage must be captured before the library advances and the next stage read
		/// afterwards. Present blocks go to _pBlockDumpList and next-stage blocks to _pBlockList,
		/// while boards and layers of both stages share their lists.
		/// </summary>
		public static void GoNextStage_DG(ref List<G5_Block_HD> _pBlockList, ref List<G5_Board_HD> _pBoardList, ref List<G5_Layer_HD> _pLayerList, ref List<G5_Block_HD> _pBlockDumpList)
		{
			GetList_ByGameLib_PresentStage(ref _pBlockDumpList, ref _pBoardList, ref _pLayerList);
			
			m_GameLib.GoNextStage_DG();
			
			GetList_ByGameLib_NextStage(ref _pBlockList, ref _pBoardList, ref _pLayerList);	
		}

		public static void GetList_ByGameLib_NextStage(ref List<G5_Block_HD> _pBlockList, ref List<G5_Board_HD> _pBoardList, ref List<G5_Layer_HD> _pLayerList)
		{
			// Builds slide-in records for the next stage, with W = m_TotalFieldWidth_DG. Each
			// library block starts at column x + W and ends at column x, in the same start, end,
			// index order DoSwap uses. Board and layer objects are created only for columns W and
			// above, placed at x + W and moved to x; with W = 7, the board for column 8 is created
			// at column 15.
			int _x = 0;
			int _y = 0;
			for(_y=0; _y < G5_Global.m_TotalCountHeight; ++_y)
			{
				for(_x=0; _x < G5_Global.m_TotalCountWidth; ++_x)
				{
					G5_Board _board = m_GameLib.GetBoard(_x,_y);
					
					if(_board.m_eBlock == enum_G5_Block.eG5_Block_None)
						continue;

					POINT _End_Pos = new POINT(_x + ST<G5_Global>.inst().m_TotalFieldWidth_DG, _y);

					G5_IPos _Status_Pos = new G5_IPos();
					_Status_Pos.SetIndex(_End_Pos);
					
					POINT _Start_Pos = new POINT(_x, _y);

					G5_IPos _Start_Pos_G5IPos = new G5_IPos();
					_Start_Pos_G5IPos.SetIndex(_Start_Pos);

					_pBlockList.Add(new G5_Block_HD( _Status_Pos, _Start_Pos_G5IPos, _Start_Pos, _board.m_eBlock ,false));
				}// for
			}// for

			_y = 0;
			for(; _y <G5_Global.m_TotalCountHeight; ++_y)
			{
				_x = ST<G5_Global>.inst().m_TotalFieldWidth_DG;
				for(; _x <G5_Global.m_TotalCountWidth; ++_x)
				{
					G5_Board _board = m_GameLib.GetBoard(_x,_y);
					
					POINT _End_Pos = new POINT(_x + ST<G5_Global>.inst().m_TotalFieldWidth_DG, _y);

					G5_IPos _Status_Pos = new G5_IPos();
					_Status_Pos.SetIndex(_End_Pos);
					
					POINT _Start_Pos = new POINT(_x, _y);

					G5_IPos _Start_Pos_G5IPos = new G5_IPos();
					_Start_Pos_G5IPos.SetIndex(_Start_Pos);
					
					GameObject _temp = ST<G5_GameObjMgr>.inst().CreateBoard(( byte ) (_x + ST< G5_Global >.inst().m_TotalFieldWidth_DG), (byte)_y, _board.m_eBoard);
					_pBoardList.Add(new G5_Board_HD( _temp, _Status_Pos, _Start_Pos_G5IPos, _Start_Pos ,_board.m_eBoard, false));
					
					if (_board.m_eLayer != enum_G5_Layer.eG5_Layer_None)
					{
						_temp = ST<G5_GameObjMgr>.inst().CreateLayer(( byte ) (_x + ST< G5_Global >.inst().m_TotalFieldWidth_DG), (byte)_y, _board.m_eLayer);
						_pLayerList.Add(new G5_Layer_HD( _temp, _Status_Pos, _Start_Pos_G5IPos, _Start_Pos, false));
					}

				}
			}
		}
		public static void GetList_ByGameLib_PresentStage(ref List<G5_Block_HD> _pBlockList, ref List<G5_Board_HD> _pBoardList, ref List<G5_Layer_HD> _pLayerList)
		{
			// Builds slide-out records for the present stage, each running from column x to column
			// x - W. Blocks are taken only from columns below W, while board objects are found by
			// name for every column and layer objects for every cell with a layer. With W = 7, a
			// block at column 2 ends at column -5.
			int _x = 0;
			int _y = 0;
			for(_y=0; _y < G5_Global.m_TotalCountHeight; ++_y)
			{
				for(_x=0; _x < G5_Global.m_TotalCountWidth; ++_x)
				{
					G5_Board _board = m_GameLib.GetBoard(_x,_y);
										
					POINT _End_Pos = new POINT(_x, _y);

					G5_IPos _Status_Pos = new G5_IPos();
					_Status_Pos.SetIndex(_End_Pos);
					
					POINT _Start_Pos = new POINT(_x - ST<G5_Global>.inst().m_TotalFieldWidth_DG, _y);
					
					G5_IPos _Start_Pos_G5IPos = new G5_IPos();
					_Start_Pos_G5IPos.SetIndex(_Start_Pos);

					if(_board.m_eBlock != enum_G5_Block.eG5_Block_None && _x < ST<G5_Global>.inst().m_TotalFieldWidth_DG)
						_pBlockList.Add(new G5_Block_HD( _Status_Pos, _Start_Pos_G5IPos,  _Start_Pos, _board.m_eBlock ,false));


					string _temp2 = ST<G5_Global>.inst().NameOfField_Board + _y + "_" + _x;
					GameObject boardObj = GameObject.Find(_temp2);
					_pBoardList.Add(new G5_Board_HD( boardObj, _Status_Pos, _Start_Pos_G5IPos, _Start_Pos,_board.m_eBoard, false));

					if (_board.m_eLayer != enum_G5_Layer.eG5_Layer_None)
					{
						string _temp3 = ST<G5_Global>.inst().NameOfField_Layer + _y + "_" + _x;
						GameObject layerObj = GameObject.Find(_temp3);
						_pLayerList.Add(new G5_Layer_HD( layerObj, _Status_Pos, _Start_Pos_G5IPos, _Start_Pos, false));
					}
				}
			}		
		}

		/// <summary>
		/// Block-only form of the next-stage records, covering every column.
		/// </summary>
		public static void GetBlockList_ByGameLib_NextStage(ref List<G5_Block_HD> _pList)
		{
			for(int _y=0; _y < G5_Global.m_TotalCountHeight; ++_y)
			{
				for(int _x=0; _x < G5_Global.m_TotalCountWidth; ++_x)
				{
					G5_Board _board = m_GameLib.GetBoard(_x,_y);
					
					if(_board.m_eBlock == enum_G5_Block.eG5_Block_None)
						continue;

					POINT _End_Pos = new POINT(_x + ST<G5_Global>.inst().m_TotalFieldWidth_DG, _y);

					G5_IPos _Status_Pos = new G5_IPos();
					_Status_Pos.SetIndex(_End_Pos);
					
					POINT _Start_Pos = new POINT(_x, _y);

					G5_IPos _Start_Pos_G5IPos = new G5_IPos();
					_Start_Pos_G5IPos.SetIndex(_Start_Pos);
					
					_pList.Add(new G5_Block_HD( _Status_Pos, _Start_Pos_G5IPos, _Start_Pos, _board.m_eBlock ,false));
				}// for
			}// for
		}
		/// <summary>
		/// Block-only present-stage records, limited to columns below W.
		/// </summary>
		public static void GetBlockList_ByGameLib_PresentStage(ref List<G5_Block_HD> _pList)
		{
			for(int _y=0; _y < G5_Global.m_TotalCountHeight; ++_y)
			{
				for(int _x=0; _x < ST<G5_Global>.inst().m_TotalFieldWidth_DG; ++_x)
				{
					G5_Board _board = m_GameLib.GetBoard(_x,_y);
					
					if(_board.m_eBlock == enum_G5_Block.eG5_Block_None)
						continue;
					
					POINT _End_Pos = new POINT(_x, _y);

					G5_IPos _Status_Pos = new G5_IPos();
					_Status_Pos.SetIndex(_End_Pos);
					
					POINT _Start_Pos = new POINT(_x - ST<G5_Global>.inst().m_TotalFieldWidth_DG, _y);
					
					G5_IPos _Start_Pos_G5IPos = new G5_IPos();
					_Start_Pos_G5IPos.SetIndex(_Start_Pos);
					
					_pList.Add(new G5_Block_HD( _Status_Pos, _Start_Pos_G5IPos,  _Start_Pos, _board.m_eBlock ,false));
				}// for
			}// for		
		}

		/// <summary>
		/// Creates a board object per cell from column W onward, at x + W, with a record moving it
		/// to x.
		/// </summary>
		public static void GetBoardList_ByGameLib_NextStage(ref List<G5_Board_HD> _pList)
		{
			for(int _y=0; _y < G5_Global.m_TotalCountHeight; _y++)
			{
				for(int _x = ST<G5_Global>.inst().m_TotalFieldWidth_DG; _x < G5_Global.m_TotalCountWidth; _x++)
				{
					G5_Board _board = m_GameLib.GetBoard(_x,_y);
					GameObject boardObj = ST<G5_GameObjMgr>.inst().CreateBoard(( byte ) (_x + ST< G5_Global >.inst().m_TotalFieldWidth_DG), (byte)_y, _board.m_eBoard);

					POINT _End_Pos = new POINT(_x + ST< G5_Global >.inst().m_TotalFieldWidth_DG, _y);

					G5_IPos _Status_Pos = new G5_IPos();
					_Status_Pos.SetIndex(_End_Pos);
					
					POINT _Start_Pos = new POINT(_x, _y);

					G5_IPos _Start_Pos_G5IPos = new G5_IPos();
					_Start_Pos_G5IPos.SetIndex(_Start_Pos);
					
					_pList.Add(new G5_Board_HD( boardObj, _Status_Pos, _Start_Pos_G5IPos, _Start_Pos, _board.m_eBoard, false));						
				}
			}
		}
		/// <summary>
		/// Finds the existing board object by name for every column; each record moves it from x to
		/// x - W.
		/// </summary>
		public static void GetBoardList_ByGameLib_PresentStage(ref List<G5_Board_HD> _pList)
		{
			for(int _y=0; _y < G5_Global.m_TotalCountHeight; _y++)
			{
				for(int _x=0; _x < G5_Global.m_TotalCountWidth; _x++)
				{
					G5_Board _board = m_GameLib.GetBoard(_x,_y);

					string _temp2 = ST<G5_Global>.inst().NameOfField_Board + _y + "_" + _x;
					POINT _End_Pos = new POINT(_x, _y);

					G5_IPos _Status_Pos = new G5_IPos();
					_Status_Pos.SetIndex(_End_Pos);
					
					POINT _Start_Pos = new POINT(_x - ST<G5_Global>.inst().m_TotalFieldWidth_DG, _y);
					
					G5_IPos _Start_Pos_G5IPos = new G5_IPos();
					_Start_Pos_G5IPos.SetIndex(_Start_Pos);
					
					GameObject boardObj = GameObject.Find(_temp2);
					_pList.Add(new G5_Board_HD( boardObj, _Status_Pos, _Start_Pos_G5IPos, _Start_Pos, _board.m_eBoard, false));						
				}
			}		
		}

		/// <summary>
		/// Like GetBoardList_ByGameLib_NextStage, but only cells with a layer get an object and a
		/// record.
		/// </summary>
		public static void GetLayerList_ByGameLib_NextStage(ref List<G5_Layer_HD> _pList)
		{
			for(int _y=0; _y < G5_Global.m_TotalCountHeight; _y++)
			{
				for(int _x = ST<G5_Global>.inst().m_TotalFieldWidth_DG; _x < G5_Global.m_TotalCountWidth; _x++)
				{
					G5_Board _board = m_GameLib.GetBoard(_x,_y);
					
					if(_board.m_eLayer == enum_G5_Layer.eG5_Layer_None)
						continue;

					GameObject layerObj = ST<G5_GameObjMgr>.inst().CreateLayer(( byte ) (_x + ST< G5_Global >.inst().m_TotalFieldWidth_DG), (byte)_y, _board.m_eLayer);


					POINT _End_Pos = new POINT(_x + ST< G5_Global >.inst().m_TotalFieldWidth_DG, _y);

					G5_IPos _Status_Pos = new G5_IPos();
					_Status_Pos.SetIndex(_End_Pos);
					
					POINT _Start_Pos = new POINT(_x, _y);

					G5_IPos _Start_Pos_G5IPos = new G5_IPos();
					_Start_Pos_G5IPos.SetIndex(_Start_Pos);


					_pList.Add(new G5_Layer_HD(layerObj, _Status_Pos, _Start_Pos_G5IPos, _Start_Pos, false));
				}
			}
		}

		/// <summary>
		/// Finds the existing layer objects by name for cells with a layer and moves each from x to
		/// x - W.
		/// </summary>
		public static void GetLayerList_ByGameLib_PresentStage(ref List<G5_Layer_HD> _pList)
		{
			for(int _y=0; _y < G5_Global.m_TotalCountHeight; _y++)
			{
				for(int _x=0; _x < G5_Global.m_TotalCountWidth; _x++)
				{
					G5_Board _board = m_GameLib.GetBoard(_x,_y);
				
					if(_board.m_eLayer == enum_G5_Layer.eG5_Layer_None)
						continue;

					string _temp3 = ST<G5_Global>.inst().NameOfField_Layer + _y + "_" + _x;
					POINT _End_Pos = new POINT(_x, _y);

					G5_IPos _Status_Pos = new G5_IPos();
					_Status_Pos.SetIndex(_End_Pos);
					
					POINT _Start_Pos = new POINT(_x - ST<G5_Global>.inst().m_TotalFieldWidth_DG, _y);
					
					G5_IPos _Start_Pos_G5IPos = new G5_IPos();
					_Start_Pos_G5IPos.SetIndex(_Start_Pos);

					GameObject layerObj = GameObject.Find(_temp3);
					_pList.Add(new G5_Layer_HD(layerObj, _Status_Pos, _Start_Pos_G5IPos, _Start_Pos, false));
				}
			}
		}
	#endregion
	#region 낫큐트, 디게이지 로그 라이크의 시작과 마무리(제거중, 생성완료)
		public static void Initialize_NextStage_DG()
		{
			// Resets per-stage state for the next stage. It relies on Initialize having created
			// m_RegenList and m_copyedBoard, which are cleared or reset here rather than
			// reallocated, and goals are recollected with the DG column limit.
			UpdateCaculationHint(3);
			
			if(m_vGoalPoints.Count != 0)
				m_vGoalPoints.Clear();

			for (int i = 0; i < G5_Global.m_TotalCountWidth; ++i)
			{
				m_RegenList[i].Clear();
			}
			
			collect_GoalCount_DG();
			
			refresh_RemainCountUntilGoal();

			for(int tempy=0; tempy < G5_Global.m_TotalCountHeight; tempy++)
				for(int tempx=0; tempx < G5_Global.m_TotalCountWidth; tempx++)
					m_copyedBoard[tempy, tempx].Init();
		
			G5_EquipSkill_ByEmblemCode temp_equip = ST<G5_EquipSkill_ByEmblemCode>.inst();
			temp_equip.__GetAllOfItem();
			temp_equip.Inspect_CreationEquipItemByMyEmblem();
		}
		
		public static void DestroyObject_DG(GameObject _pObj)
		{
			GameObject.Destroy(_pObj);
		}
		
		public static int GetPresentStage()
			{
				return m_GameLib.m_PresentStage_DG;
			}

		public static int GetClearMeter()
		{
			return m_GameLib.m_ClearMeter_DG;
		}
	#endregion

	#region 던지는 아이템 하고 전자렌지
		/// <summary>
		/// Scans rows from bottom to top and columns below m_TotalFieldWidth_DG. For each cell the
		/// library reports as holding an item, it emits a record for the field block flying from
		/// index (-1,7) to its cell, with z 5 at both ends, then sets that library cell's block to
		/// none. The field blocks stay in m_FieldList.
		/// </summary>
		public static void GetBlockList_ByThrowItem(ref List<G5_Block_HD> _pList)
		{
			for(int tempy= G5_Global.m_TotalCountHeight - 1; tempy >= 0; tempy--)
			{
				for(int tempx=0; tempx < ST< G5_Global >.inst().m_TotalFieldWidth_DG; tempx++)
				{
					G5_Board _board = m_GameLib.GetBoard(tempx,tempy);	
					
					if(!m_GameLib.CheckItem(tempy, tempx))
						continue;
					
					POINT _End_Pos = new POINT(tempx, tempy);

					G5_IPos _Status_Pos = new G5_IPos();
					_Status_Pos.SetIndex(_End_Pos);
					_Status_Pos.Pos.z = 5.0f; // 아이템 블럭 그림 순서 제어. 2.0f, -10f, -15f
					
					POINT _Start_Pos = new POINT(-1, 7); // 전자렌지, 아이템 갯수 변동에 따라 강제 셋팅.

					G5_IPos _Start_Pos_G5IPos = new G5_IPos();
					_Start_Pos_G5IPos.SetIndex(_Start_Pos);
					_Start_Pos_G5IPos.Pos.z = 5.0f;

					_pList.Add(new G5_Block_HD(GetBlock(_End_Pos,true), _Status_Pos, _Start_Pos_G5IPos, _Start_Pos, _board.m_eBlock ,false));
					m_GameLib.GetBoard(tempx,tempy).m_eBlock = enum_G5_Block.eG5_Block_None;
				}
			}
		}
	#endregion
	#region 장비로 낸 아이템 Install, 나오자 마자 깨지는 것을 방지하기 위해 옵젝까지 하위 이동.
		public static void Adjust_EquipItem_Effect()
		{
			// Both flags may be set, in which case two items are installed, the time-up item
			// first.
			if (G5_GameUI.m_TimeUp)
				Install_TimeUpItem();

			if (G5_GameUI.m_MysteryBomb)
				Install_MysteryBombItem();
		}

		public static void Install_TimeUpItem()
		{
			// Picks a random cell holding a plain block (value 0 to 5) without a box layer, across
			// the whole width, or from the front to the back continue width in Nonstop mode. The
			// item sort comes from GetChangeItemCode for item 40000015, or 40000021 in Nonstop.
			// The library cell is set first, then Change_Block replaces the field block so both
			// agree, and a change effect plays.
			List<POINT> temp_list = new List<POINT>();
			temp_list.Clear();
			
			int start_width = 0;
			int max_width = G5_Global.m_TotalCountWidth;
			if (Constants.eGameMode.Nonstop == GlobalMyInfo.m_CurrentMode)
			{
				start_width	= ST< G5_Global >.inst().m_FrontContinueLineWidth;
				max_width	= ST< G5_Global >.inst().m_BackContinueLineWidth;
			}

			for(int tempy=0; tempy < G5_Global.m_TotalCountHeight; tempy++)
			{
				for(int tempx = start_width; tempx < max_width; tempx++)
				{
					G5_Board temp = m_GameLib.GetBoard(tempx,tempy);	
					
					if( 0 <= (int)temp.m_eBlock && (int)temp.m_eBlock <= 5 && 
						temp.m_eLayer != enum_G5_Layer.eG5_Layer_Box)
					{
						POINT tempPoint = new POINT(tempx, tempy);
						temp_list.Add(tempPoint);
					}
				}
			}
			// Unity's integer Random.Range excludes its upper bound, so the result is always a
			// valid list index.
			int temp_index = Random.Range(0, temp_list.Count);

			int tempy2 = temp_list[temp_index].m_Height;
			int tempx2 = temp_list[temp_index].m_Width;

			int nEquipedLightningCodeWhenTimeUpItemIsInstalld = GetChangeItemCode(40000015);
            if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Nonstop)
            {
                nEquipedLightningCodeWhenTimeUpItemIsInstalld = GetChangeItemCode(40000021);
            }
			enum_G5_Block temp_sort = DataManager.GetGameItemData((uint)nEquipedLightningCodeWhenTimeUpItemIsInstalld).ItemSort;
			m_GameLib.GetBoard(tempx2, tempy2).m_eBlock = temp_sort;
			Change_Block(temp_list[temp_index], temp_sort);
			ST<InstantPrefabMgr>.inst().push_ByIndex("effect_prefab/g5_block_change", temp_list[temp_index]);
		}

		public static void Install_MysteryBombItem()
		{
			// Same procedure as Install_TimeUpItem, using item 40000019 in every mode.
			List<POINT> temp_list = new List<POINT>();
			temp_list.Clear();
			
			int start_width = 0;
			int max_width = G5_Global.m_TotalCountWidth;
			if (Constants.eGameMode.Nonstop == GlobalMyInfo.m_CurrentMode)
			{
				start_width	= ST< G5_Global >.inst().m_FrontContinueLineWidth;
				max_width	= ST< G5_Global >.inst().m_BackContinueLineWidth;
			}

			for(int tempy=0; tempy < G5_Global.m_TotalCountHeight; tempy++)
			{
				for(int tempx = start_width; tempx < max_width; tempx++)
				{
					G5_Board temp = m_GameLib.GetBoard(tempx,tempy);	
					
					if( 0 <= (int)temp.m_eBlock && (int)temp.m_eBlock <= 5 && 
						temp.m_eLayer != enum_G5_Layer.eG5_Layer_Box)
					{
						POINT tempPoint = new POINT(tempx, tempy);
						temp_list.Add(tempPoint);
					}
				}
			}
			int temp_index = Random.Range(0, temp_list.Count);

			int tempy2 = temp_list[temp_index].m_Height;
			int tempx2 = temp_list[temp_index].m_Width;

			int nEquipedLightningCodeWhenMysteryBombItemIsInstalld = GetChangeItemCode(40000019);
			enum_G5_Block temp_sort = DataManager.GetGameItemData((uint)nEquipedLightningCodeWhenMysteryBombItemIsInstalld).ItemSort;
			m_GameLib.GetBoard(tempx2, tempy2).m_eBlock = temp_sort;
			Change_Block(temp_list[temp_index], temp_sort);
			ST<InstantPrefabMgr>.inst().push_ByIndex("effect_prefab/g5_block_change", temp_list[temp_index]);
		}

		public static int GetChangeItemCode(int _ItemCode)
		{
			// Picks one of six replacement codes with a weighted roll: a roll from 0 to 99 is
			// tested against cumulative bands built from the item's six percentages. Percents 50,
			// 30, 20, 0, 0, 0 give bands [0,50), [50,80) and [80,100), so a roll of 65 returns the
			// second code. Zero-percent slots form empty bands and are never chosen, and a roll
			// past the summed percentages returns 0.
			int _tempValue = Random.Range(0, 100);

			int[] change = new int[6];
			int[] percent = new int[6];

			for (int i = 0; i < 6; i++)
			{
				change[i]	= DataManager.GetItemData( _ItemCode ).mExtraValues[i];
				percent[i]	= DataManager.GetItemData( _ItemCode ).mExtraPercents[i];
			}

			int tempPointStack1 = 0;
			int tempPointStack2 = 0;

			for( int ii=0; ii < 6; ++ii)
			{
				tempPointStack1 = tempPointStack2;
				tempPointStack2 += percent[ii];				

				#region if (_tempValue 난수가 비례결과에서 상응하는부분에서 change[i] & percent[i] 반환
				if (tempPointStack1 <= _tempValue && _tempValue < tempPointStack2)
				{	return change[ii];		}
				#endregion
			}
			return 0;
		}

		public static bool IsChangeBlock()
		{
			return m_GameLib.IsChangeBlock();
		}
		public static CChangeBlockData[] GetAutoChangeBlock()
		{
			return m_GameLib.GetAutoChangeBlock();
		}
		public static void ClearChangeBlock()
		{
			m_GameLib.ClearChangeBlock();
		}
		/// <summary>
		/// Records for every library block at its own cell rather than coming from the centre.
		/// </summary>
		public static void GetAllBlock(ref List<G5_Block_HD> _list) {
			GetBlockList_ByGameLib(ref _list, false);
		}
	#endregion

	#region IsScrollMap : 맵 스크롤 여부 리턴
		public static bool IsScrollMap()
		{
			return m_GameLib.IsScrollMap();
		}
	#endregion
}
