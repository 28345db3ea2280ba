/*
 * Builds and tears down the play field's scene objects. Create first binds the Mgr_Board and
 * Mgr_Layer parents and the origin through SetTransform. It then walks every cell of
 * G5_BlockMgr.m_GameLib.m_Board row by row, placing a block from G5_BlockMgr's spares, a board
 * tile and, for vase cells only, a layer tile. Each tile is offset from the origin by its column
 * and row times the grid gaps. SetTransform must run before the Create* calls, since they use the
 * stored parents and origin. Release hands block cleanup to G5_BlockMgr and destroys what sits
 * under the two parents.
 */
using UnityEngine;

public class G5_GameObjMgr : MonoBehaviour
{
	/// <summary>
	/// Origin of the field, set by SetTransform. Every spawned tile starts from this point.
	/// </summary>
	private Vector3	    m_Initialize_Pos;

    /// <summary>
    /// Number of blocks placed since the last Create, which resets it.
    /// </summary>
    private int         CreatedBlockCount;

	public Transform	m_Mgr_Board;
	public Transform	m_Mgr_Layer;

    //------------------------------------------------
    // layer 생성.
    public GameObject   CreateLayer(byte _Width, byte _Height, enum_G5_Layer _Sort)
    {
        // Only the vase layer has a prefab here. Every other sort gets no object, and null is
        // returned.
        if (_Sort != enum_G5_Layer.eG5_Layer_Vase)
            return null;
        float  tGapX                     = G5_Global.m_GapX;
        float  tGapY                     = G5_Global.m_GapY;
        string tNamePath                 = "block_prefeb/layer";
	    GameObject tPrefabResource		 = Resources.Load(tNamePath) as GameObject;
	    GameObject tGameObj			= (GameObject)Instantiate(tPrefabResource, m_Initialize_Pos, Quaternion.identity);
	    
	    GameObject Prefeb       	= tPrefabResource;
    	// tPos combines the origin with the prefab's own position, but only its z is used below.
    	Vector3 tPos				= m_Initialize_Pos + Prefeb.transform.position; 
		// The object was spawned at the origin, so this adds column and row offsets, e.g. column
		// 2, row 1 gives (-2·GapX, -GapY). z gains tPos.z plus 0.5, which puts the layer half a
		// unit beyond a board's z of tPos.z.
		tGameObj.transform.Translate(_Width * -tGapX, _Height * -tGapY, tPos.z + 0.5f);			

		tGameObj.name				= ST<G5_Global>.inst().NameOfField_Layer + _Height + "_" + _Width;
		tGameObj.transform.parent	= m_Mgr_Layer.transform;

		return tGameObj;
	}
	
    //------------------------------------------------
    // 빈 UI 제작.
    public GameObject CreateLayer(enum_G5_Layer _Sort, int _Index )
    {
        // This overload makes an unplaced layer: it is moved to the world origin and named
        // "Create" plus _Index instead of by row and column.
        if (_Sort != enum_G5_Layer.eG5_Layer_Vase)
            return null;
        string tNamePath            = "block_prefeb/layer";
        GameObject tPrefabResource = Resources.Load(tNamePath) as GameObject;
        GameObject tGameObj = (GameObject)Instantiate(tPrefabResource, m_Initialize_Pos, Quaternion.identity);

        tGameObj.transform.position = Vector3.zero;
        tGameObj.name = "Create" + _Index;
        tGameObj.transform.parent = m_Mgr_Layer.transform;

        return tGameObj;
    }

    //------------------------------------------------
    public GameObject CreateBoard(byte _Width, byte _Height, enum_G5_Board _Sort)
    {
        // Defaults to the normal level clips rather than the "Level_s" set.
        return CreateBoard(_Width, _Height, _Sort, false);
    }
    public GameObject CreateBoard(byte _Width, byte _Height, enum_G5_Board _Sort, bool _bVisual)
    {
		float   tGapX       		= G5_Global.m_GapX;
		float   tGapY		        = G5_Global.m_GapY;
        string tNamePath = null;
        // The None sort is a plain cell whose prefab name comes from the current map data. The
        // game mode decides which map table is read: multi, nonstop, or otherwise the stage map.
        if (_Sort == enum_G5_Board.eG5_Board_None)
        {
            string tBoardImageName;
            if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
            {
                tBoardImageName = DataManager.GetMapData_Multi(GlobalMyInfo.m_StageData.CurrentMapCode).DefaultBoard_Image_Name;
            }
            else if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Nonstop)
            {
                tBoardImageName = DataManager.GetMapData_DG(GlobalMyInfo.CurrentMapCode).DefaultBoard_Image_Name;
            }
            else
            {
                tBoardImageName = DataManager.GetMapData(GlobalMyInfo.m_StageData.CurrentMapCode).DefaultBoard_Image_Name;
            }
            tNamePath = "block_prefeb/" + tBoardImageName;
        }
        else
        {
		    tNamePath			= "block_prefeb/board";
        }
		GameObject tPrefabResource 	= Resources.Load(tNamePath) as GameObject;
		GameObject tGameObj			= (GameObject)Instantiate(tPrefabResource, m_Initialize_Pos, Quaternion.identity);
	    
		GameObject Prefeb       	= tPrefabResource;
    	Vector3 tPos				= m_Initialize_Pos + Prefeb.transform.position; 
	    // The enum value is used as the level, so a sort whose value is 2 plays "Level2" or
	    // "Level_s2".
	    byte tState = (byte)_Sort;
        

        // G5_Attribute_Board 를 찾아서 stae를 셋팅해준다.
        G5_Attribute_Board tPro = tGameObj.GetComponent<G5_Attribute_Board>();
        if (tPro)
        {
            if (_Sort == enum_G5_Board.eG5_Board_None)
            {
                tPro.m_IsDefaultBoard = true;
            }
            // A default board keeps its prefab's own animation state, whether it was flagged just
            // above or already flagged on the prefab.
            if( tPro.m_IsDefaultBoard == false)
            {
                if (_bVisual)
                {
                    tPro.ForVisual(tState);
                }
                else
                {
                    tPro.SetState(tState);
                }
            }
        }

		// Board 제작 (init_pos + 행/열) // Layer보다 1 낮은 z에 색칠.
		tGameObj.transform.Translate(_Width * -tGapX, _Height * -tGapY, tPos.z);				

		tGameObj.name				= ST<G5_Global>.inst().NameOfField_Board + _Height + "_" + _Width;
		tGameObj.transform.parent	= m_Mgr_Board.transform;

        // SetBoardIndex records the cell without renaming it, so the name set above is kept.
        tPro.SetBoardIndex(_Width, _Height);
		return tGameObj;
    }

    //------------------------------------------------
	public void	CreateBlock( byte _Width, byte _Height, enum_G5_Block _Sort )
	{
        // Empty cells create nothing and are not counted.
        if (_Sort == enum_G5_Block.eG5_Block_None)
        {
            return;
        }

		
		GameObject tGameObj			= G5_BlockMgr.getSpare(_Sort);
		G5_Attribute_Block tPro		= tGameObj.GetComponent<G5_Attribute_Block>();
		// A spare block may carry state from earlier use, so it is reset before its cell and
		// position are set.
		tPro.Initialize();			// 일단 모두 초기화!
		
        tPro.SetIndex((int)_Width, (int)_Height);
		tPro.SetPos_ByIndex((int)_Width, (int)_Height);
        G5_BlockMgr.pushBlockToField(ref tGameObj);     // 현재의 블록=>현재의 필드로 State 이동.
        
        CreatedBlockCount++;
	}

    //------------------------------------------------
    public void SetTransform(Vector3 _Initialize_Pos)
    {
        // The parents are looked up by scene name, so objects with those names must exist when
        // this runs.
        m_Mgr_Board = GameObject.Find("Mgr_Board").transform;
        m_Mgr_Layer = GameObject.Find("Mgr_Layer").transform;
        m_Initialize_Pos = _Initialize_Pos;
    }
    //------------------------------------------------
    public void Create(Vector3 _Initialize_Pos)
	{
        SetTransform(_Initialize_Pos);
        int tCountOfWidth = G5_Global.m_TotalCountWidth;
        int tCountOfHeight = G5_Global.m_TotalCountHeight;
        CreatedBlockCount = 0;
		// i walks rows and j walks columns. m_Board is indexed [row, column], while the Create*
		// calls take (column, row). The counters are bytes, matching the Create* parameter types.
		for (byte i = 0; i < tCountOfHeight; i++ )
		{
			for (byte j = 0; j < tCountOfWidth; j++)
			{
				enum_G5_Block		tBlock	= G5_BlockMgr.m_GameLib.m_Board[i, j].m_eBlock;
                enum_G5_Board       tBoard  = G5_BlockMgr.m_GameLib.m_Board[i, j].m_eBoard;
                enum_G5_Layer tLayer = G5_BlockMgr.m_GameLib.m_Board[i, j].m_eLayer;

				CreateBlock(j, i, tBlock );		// 지정한 Width,Height에 Block추가.

                CreateBoard(j, i, tBoard);

                CreateLayer(j, i, tLayer);
			}
		}
	}

    //------------------------------------------------
	public void	Release()	// exit.
	{
		G5_BlockMgr.Release();

		// Children are visited from the last index down. Each one is looked up again by its name
		// with GameObject.Find and destroyed at the end of the frame.
		for ( int i = m_Mgr_Board.GetChildCount() ; i > 0  ; --i)
		{
			Transform childTransform = m_Mgr_Board.GetChild(i - 1);
			if (childTransform == null){		continue;	}
            
			GameObject childGameObject = GameObject.Find(childTransform.name);

			if (childGameObject) Destroy(childGameObject);
		}
		for ( int i = m_Mgr_Layer.GetChildCount() ; i > 0  ; --i)
		{
			Transform childTransform = m_Mgr_Layer.GetChild(i - 1);
			if (childTransform == null){		continue;	}
			GameObject childGameObject = GameObject.Find(childTransform.name);
			
			if (childGameObject) Destroy(childGameObject);
		}		
        // DestroyImmediate is what lets this loop end: with a deferred Destroy, Find would keep
        // returning the same object. The loop removes every active object named "New Game Object".
        while (true)
        {
            GameObject childGameObject = GameObject.Find("New Game Object");
            if (childGameObject == null)
                break;
            if (childGameObject) DestroyImmediate(childGameObject);
        }
	}
   
}
