/*
 * Collects, for one round of board processing, the board cells that explode, regenerate or turn
 * into items, and rolls the twin-block chance. Explosions, regen cells and item cells live in
 * growing lists that allocate a new position per add and report their size through Count.
 * Combo-bonus, ice, combo-bonus-ice and item-explosion cells instead reuse pools of board-size
 * position objects made once in the constructor, where a counter marks how many leading entries
 * are live, and resetting only zeros that counter. Every Add method skips a position already
 * present, and the Get...List methods return the internal lists themselves, so for pooled lists
 * callers must stop at the matching GetCountOf... value rather than at Count.
 */
using UnityEngine;
using System.Collections.Generic;
/// ************************************************
/// 파 일 명 : G5_BoardExplosion.cs
/// 내     용 : 보드에서 삭제되는 블럭에 대한 데이터 관리 (Pool)
///           자주 Create하고 Apoptosis하면 메모리 사용에 문제가 있기때문에
///           실제 Delete이벤트는 통신을하기 위해 따로 준비한다.
///           Apoptosis 이벤트가 발생될 때, 내부적으로 보유하고 있게 된다.
///           (보드연산중에 추가되기때문에..서버에 보낼때와 받을 떄 지워진다.)
/// ************************************************
public class G5_BoardExplosion
{
    private enum enum_G5_Class
    {
        CLASS_1 = 0,
        CLASS_2 = 1,
        CLASS_MAX = 2,
    }
    
    #region 멤버변수

    //삭셔 대상 리스트 (pool)
    private G5_BoardPosition[] m_Explosion;
    /// <summary>
    /// Growing list; each add allocates a new position, and its Count is the number of explosions
    /// this round.
    /// </summary>
    private List<G5_BoardPosition> m_ExplosionList;

    //2투 이상삭제 보너스 추가되는 삭제블럭
    private G5_BoardPosition[] m_ComboBouns_Explosion;
    /// <summary>
    /// Pool list, filled once in the constructor with the objects of m_ComboBouns_Explosion, so the
    /// list and the array hold the same objects; only the first m_ComboBouns_ExplosionCnt entries
    /// belong to the current round.
    /// </summary>
    private List<G5_BoardPosition> m_ComboBonus_ExplosionList;
    private int m_ComboBouns_ExplosionCnt;

    //IceExplosion
    private G5_BoardPosition[] m_IceExplosion;
    private List<G5_BoardPosition> m_IceExplosionList;
    /// <summary>
    /// Live-entry counters for the ice pool and the combo-bonus ice pool; entries past them hold
    /// stale positions from earlier rounds.
    /// </summary>
    private int m_IceExplosionPoolCnt;
    private int m_ComboBouns_IceExplosionPoolCnt;
    private G5_BoardPosition[] m_ComboBouns_IceExplosion;
    private List<G5_BoardPosition> m_ComboBouns_IceExplosionList;
    
    //Regen 되는 위치 리스트 (Pool)
    private G5_BoardPosition[] m_Regen;
    /// <summary>
    /// Growing list that works like m_ExplosionList.
    /// </summary>
    private List<G5_BoardPosition> m_RegenList;

    //아이템 생성 위치 리스트
    private G5_BoardItemPosition[] m_MakeItem;
    /// <summary>
    /// Growing list of item cells, each entry carrying the cells collected to make it.
    /// </summary>
    private List<G5_BoardItemPosition> m_MakeItemList;

    //아이템 봄파
    private G5_BoardPosition[] m_ItemExplosion;
    private List<G5_BoardPosition> m_ItemExplosionList;
    /// <summary>
    /// Live-entry counter of the item-explosion pool.
    /// </summary>
    private int m_ItemExplosionPoolCnt;
    #endregion




    /// <summary>
    /// Percent chances read from balance data by ProbabilityInit; both stay 0 until then, which
    /// makes GetProbability return 0 for every grade.
    /// </summary>
    private int m_No1_TwinsBlock_Probability;
    private int m_No2_TwinsBlock_Probability;

    /// <summary>
    /// Pool capacity, fixed at construction from G5_Global; a 9 × 10 board gives 90 slots, and
    /// later changes to G5_Global do not resize the pools.
    /// </summary>
    private int nHeightAndWidth;

    #region 생성자/소멸자
    /// <summary>
    /// 생성자
    /// </summary>
    public G5_BoardExplosion()
    {
        // The G5_Global sizes are read here, so the object must be built after the map size has
        // been set.
        nHeightAndWidth = G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth;


        m_Explosion = new G5_BoardPosition[G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth];
        m_ExplosionList = new List<G5_BoardPosition>();


        m_ComboBouns_Explosion = new G5_BoardPosition[G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth];
        m_ComboBonus_ExplosionList = new List<G5_BoardPosition>();

        m_IceExplosion = new G5_BoardPosition[G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth];
        m_IceExplosionList = new List<G5_BoardPosition>();

        m_ComboBouns_IceExplosion = new G5_BoardPosition[G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth];
        m_ComboBouns_IceExplosionList = new List<G5_BoardPosition>();

        m_Regen = new G5_BoardPosition[G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth];
        m_RegenList = new List<G5_BoardPosition>();

        m_MakeItem = new G5_BoardItemPosition[G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth];
        m_MakeItemList = new List<G5_BoardItemPosition>();

        m_ItemExplosion = new G5_BoardPosition[G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth];
        m_ItemExplosionList = new List<G5_BoardPosition>();

        for (int Height = 0; Height < G5_Global.m_TotalCountHeight; ++Height)
        {
            for (int Width = 0; Width < G5_Global.m_TotalCountWidth; ++ Width)
            {
                // Flattens (height, width) row by row: on a 10-wide board, cell (2, 3) goes to
                // slot 2 × 10 + 3 = 23.
                m_Explosion[Height * G5_Global.m_TotalCountWidth + Width] = new G5_BoardPosition();
                m_ComboBouns_Explosion[Height * G5_Global.m_TotalCountWidth + Width] = new G5_BoardPosition();
                m_IceExplosion[Height * G5_Global.m_TotalCountWidth + Width] = new G5_BoardPosition();
                m_ComboBouns_IceExplosion[Height * G5_Global.m_TotalCountWidth + Width] = new G5_BoardPosition();
                m_Regen[Height * G5_Global.m_TotalCountWidth + Width] = new G5_BoardPosition();
                m_MakeItem[Height * G5_Global.m_TotalCountWidth + Width] = new G5_BoardItemPosition();
                m_ItemExplosion[Height * G5_Global.m_TotalCountWidth + Width] = new G5_BoardPosition();
            }
        }

        m_ExplosionList.Clear();
        m_ComboBouns_ExplosionCnt = 0;
        // Pooled lists are filled once to full capacity here; later rounds only overwrite these
        // objects and move the counters.
        for (int i = 0; i < G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth; ++ i)
        {
            m_ComboBonus_ExplosionList.Add(m_ComboBouns_Explosion[i]);
        }

        m_ComboBouns_IceExplosionPoolCnt = 0;
        for (int i = 0; i < G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth; ++ i)
        {
            m_ComboBouns_IceExplosionList.Add(m_ComboBouns_IceExplosion[i]);
        }
        m_IceExplosionPoolCnt = 0;
        for (int i = 0; i < G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth; ++ i)
        {
            m_IceExplosionList.Add(m_IceExplosion[i]);
        }

        // Regen and make-item lists start empty and grow with each add.
        m_RegenList.Clear();
        
        m_MakeItemList.Clear();
        
        m_ItemExplosionPoolCnt = 0;
        for (int i = 0; i < G5_Global.m_TotalCountHeight * G5_Global.m_TotalCountWidth; ++ i)
        {
            m_ItemExplosionList.Add(m_ItemExplosion[i]);
        }

        m_No1_TwinsBlock_Probability = 0;
        m_No2_TwinsBlock_Probability = 0;

    }

    /// <summary>
    /// 소멸자
    /// </summary>
    ~G5_BoardExplosion()
    {
                
        // Finalizer body: drops the array references and empties the lists; the position objects
        // themselves are left to the garbage collector.
        if (m_Explosion != null)
        {
            m_Explosion = null;
        }

        if (m_ExplosionList != null)
        {
            m_ExplosionList.Clear();
        }

        if (m_ComboBouns_Explosion != null)
        {
            m_ComboBouns_Explosion = null;
        }

        if (m_ComboBonus_ExplosionList != null)
        {
            m_ComboBonus_ExplosionList.Clear();
        }

        if (m_IceExplosion != null)
        {
            m_IceExplosion = null;
        }

        if (m_IceExplosionList != null)
        {
            m_IceExplosionList.Clear();
        }

        if (m_ComboBouns_IceExplosion != null)
        {
            m_ComboBouns_IceExplosion = null;
        }

        if (m_ComboBouns_IceExplosionList != null)
        {
            m_ComboBouns_IceExplosionList.Clear();
        }

        if (m_Regen != null)
        {
            m_Regen = null;
        }

        if (m_RegenList != null)
        {
            m_RegenList.Clear();
        }


        if (m_MakeItem != null)
        {
            m_MakeItem = null;
        }

        if (m_MakeItemList != null)
        {
            m_MakeItemList.Clear();
        }

        if (m_ItemExplosion != null)
        {
            m_ItemExplosion = null;
        }

        if (m_ItemExplosionList != null)
        {
            m_ItemExplosionList.Clear();
        }
    }
    #endregion

    #region Init
    /// <summary>
    /// List 초기화
    /// </summary>
    public void InitExplosionList()
    {
        // Clears the three growing lists and zeros the pool counters, ready for a new round.
        ResetMakeItemList();
        ResetRegenList();
        ResetExplosionList();
    }

    /// <summary>
    /// Does the same as ResetRegenList.
    /// </summary>
    public void InitRegenList()
    {
        m_RegenList.Clear();
    }

    /// <summary>
    /// Reads both twin-block chances from DataManager's balance data; call it before
    /// GetProbability.
    /// </summary>
    public void ProbabilityInit()
    {
        m_No1_TwinsBlock_Probability = DataManager.GetBalanceData().No1_TwinsBlock_Probability;
        m_No2_TwinsBlock_Probability = DataManager.GetBalanceData().No2_TwinsBlock_Probability;
    }
    

    public void ResetMakeItemList()
    {
        m_MakeItemList.Clear();
    }

    public void ResetRegenList()
    {
        m_RegenList.Clear();
    }

    /// <summary>
    /// Clears the explosion list and zeros all four pool counters. Pooled objects keep their old
    /// positions, but the duplicate scans and the counts stop at the counters, so those stale
    /// entries are ignored.
    /// </summary>
    public void ResetExplosionList()
    {
        m_ExplosionList.Clear();
        m_IceExplosionPoolCnt = 0;
        m_ComboBouns_ExplosionCnt = 0;
        m_ComboBouns_IceExplosionPoolCnt = 0;
        m_ItemExplosionPoolCnt = 0;
    }


    /// <summary>
    /// ExplosionList의 개수
    /// </summary>
    public int GetCountOfExplosion()
    {
        return m_ExplosionList.Count;
    }

    /// <summary>
    /// 리젠 리스트의 개수
    /// </summary>
    public int GetCountOfRegen()
    {
        return m_RegenList.Count;
    }
        

    /// <summary>
    /// Pool counts: use these, not the list Count, when walking the pooled lists.
    /// </summary>
    public int GetCountOfComboBouns_Explosion()
    {
        return m_ComboBouns_ExplosionCnt;
    }

    public int GetCountOfIceExplosion()
    {
        return m_IceExplosionPoolCnt;
    }

    public int GetCountOfComboBouns_IceExplosion()
    {
        return m_ComboBouns_IceExplosionPoolCnt;
    }

    /// <summary>
    /// Despite its name, this returns the size of the make-item list.
    /// </summary>
    public int GetCountOfComboBounsMakeItemExplosion()
    {
        return m_MakeItemList.Count;
    }

    public int GetCountOfItemExplosion()
    {
        return m_ItemExplosionPoolCnt;
    }

	/// <summary>
	/// Explosion List에 추가한다.
	/// </summary>
    public void AddExplosionList(byte _bPosHeight, byte _bPosWidth, int BlockData)
	{
        //추가할 위치를 이미 가지고 있는지 확인후 있다면 추가하지 않는다.
        for (int i = 0; i < m_ExplosionList.Count; ++i)
        {
            if (m_ExplosionList[i].m_bPosHeight == _bPosHeight &&
                m_ExplosionList[i].m_bPosWidth == _bPosWidth)
            {
                return;
            }
        }


        // A new position is allocated per add; BlockData -1 stands for no block, and any other
        // value is cast to enum_G5_Block.
        G5_BoardPosition BoardPosition = new G5_BoardPosition();
        BoardPosition.SetPos(_bPosHeight, _bPosWidth);
        if (BlockData == -1)
        {
            BoardPosition.m_eBlock = enum_G5_Block.eG5_Block_None;
        }
        else
        {
            BoardPosition.m_eBlock = (enum_G5_Block)BlockData;
        }
        m_ExplosionList.Add(BoardPosition);

	}

    //2투 이상 블럭 삭제시 추가되는 블럭
    public void AddComboBounsExplosionList(byte _bPosHeight, byte _bPosWidth, int BlockData)
    {
        // The duplicate scan covers only live entries, so a stale slot holding the same position
        // does not block the add.
        for (int i = 0; i < m_ComboBouns_ExplosionCnt; ++i)
        {
            if (m_ComboBonus_ExplosionList[i].m_bPosHeight == _bPosHeight &&
                m_ComboBonus_ExplosionList[i].m_bPosWidth == _bPosWidth)
            {
                return;
            }
        }

        // When the pool is full, the position is dropped without any report.
        if (m_ComboBouns_ExplosionCnt < nHeightAndWidth)
        {
           
            // Reuses the next pooled object, overwriting both its position and its block.
            m_ComboBonus_ExplosionList[m_ComboBouns_ExplosionCnt].SetPos(_bPosHeight, _bPosWidth);
            if (BlockData == -1)
            {
                m_ComboBonus_ExplosionList[m_ComboBouns_ExplosionCnt].m_eBlock = enum_G5_Block.eG5_Block_None;
            }
            else
            {
                m_ComboBonus_ExplosionList[m_ComboBouns_ExplosionCnt].m_eBlock = (enum_G5_Block)BlockData;
            }

            ++m_ComboBouns_ExplosionCnt;
        }

    }

    /// <summary>
    /// Same pooled scheme as the combo-bonus list, applied to ice explosions.
    /// </summary>
    public void AddIceExplosionList(byte _bPosHeight, byte _bPosWidth, int BlockData)
    {
        for (int i = 0; i < m_IceExplosionPoolCnt; ++i)
        {
            if (m_IceExplosionList[i].m_bPosHeight == _bPosHeight &&
                m_IceExplosionList[i].m_bPosWidth == _bPosWidth)
            {
                return;
            }
        }

        if (m_IceExplosionPoolCnt < nHeightAndWidth)
        {
            m_IceExplosionList[m_IceExplosionPoolCnt].SetPos(_bPosHeight, _bPosWidth);

            if (BlockData == -1)
            {
                m_IceExplosionList[m_IceExplosionPoolCnt].m_eBlock = enum_G5_Block.eG5_Block_None;
            }
            else
            {
                m_IceExplosionList[m_IceExplosionPoolCnt].m_eBlock = (enum_G5_Block)BlockData;
            }

            ++m_IceExplosionPoolCnt;
        }
    }

    /// <summary>
    /// Same pooled scheme, applied to combo-bonus ice explosions.
    /// </summary>
    public void AddComboBounsIceExplosionList(byte _bPosHeight, byte _bPosWidth, int BlockData)
    {
        for (int i = 0; i < m_ComboBouns_IceExplosionPoolCnt; ++i)
        {
            if (m_ComboBouns_IceExplosionList[i].m_bPosHeight == _bPosHeight &&
                m_ComboBouns_IceExplosionList[i].m_bPosWidth == _bPosWidth)
            {
                return;
            }
        }

        if (m_ComboBouns_IceExplosionPoolCnt < nHeightAndWidth)
        {
            m_ComboBouns_IceExplosionList[m_ComboBouns_IceExplosionPoolCnt].SetPos(_bPosHeight, _bPosWidth);
            if (BlockData == -1)
            {
                m_ComboBouns_IceExplosionList[m_ComboBouns_IceExplosionPoolCnt].m_eBlock = enum_G5_Block.eG5_Block_None;
            }
            else
            {
                m_ComboBouns_IceExplosionList[m_ComboBouns_IceExplosionPoolCnt].m_eBlock = (enum_G5_Block)BlockData;
            }


            ++m_ComboBouns_IceExplosionPoolCnt;
        }
    }


    /// <summary>
    /// Same pooled scheme; because it deduplicates, each position appears at most once among the
    /// live entries, which the overload taking CheckCount relies on.
    /// </summary>
    public void AddItemExplosionList(byte _bPosHeight, byte _bPosWidth, int BlockData)
    {
        for (int i = 0; i < m_ItemExplosionPoolCnt; ++i)
        {
            if (m_ItemExplosionList[i].m_bPosHeight == _bPosHeight &&
                m_ItemExplosionList[i].m_bPosWidth == _bPosWidth)
            {
                return;
            }
        }

        if (m_ItemExplosionPoolCnt < nHeightAndWidth)
        {
            m_ItemExplosionList[m_ItemExplosionPoolCnt].SetPos(_bPosHeight, _bPosWidth);
            if (BlockData == -1)
            {
                m_ItemExplosionList[m_ItemExplosionPoolCnt].m_eBlock = enum_G5_Block.eG5_Block_None;
            }
            else
            {
                m_ItemExplosionList[m_ItemExplosionPoolCnt].m_eBlock = (enum_G5_Block)BlockData;
            }
            ++m_ItemExplosionPoolCnt;
        }
	}


	public void AddRegenList(byte _bPosHeight, byte _bPosWidth, int BlockData)
	{
        //이미 같은 피스의 블럭이 등록되어있다면 리젠리스트에 등록끝
        for (int i = 0; i < m_RegenList.Count; ++i)
        {
            if (m_RegenList[i].m_bPosHeight == _bPosHeight &&
                m_RegenList[i].m_bPosWidth == _bPosWidth)
            {
                return;
            }
        }

        // Allocates per add like AddExplosionList; an entry already registered keeps its original
        // block value.
        G5_BoardPosition BoardPosition = new G5_BoardPosition();
        BoardPosition.SetPos(_bPosHeight, _bPosWidth);
        if (BlockData == -1)
        {
            BoardPosition.m_eBlock = enum_G5_Block.eG5_Block_None;
        }
        else
        {
            BoardPosition.m_eBlock = (enum_G5_Block)BlockData;
        }
        m_RegenList.Add(BoardPosition);
	}

    /// <summary>
    /// Adds an item cell only if its position is new, and only then asks G5_Item_Manager to create
    /// the item, so a repeated position creates nothing. _CollectPos must hold at least CheckCount
    /// points.
    /// </summary>
    public void AddMakeItemList(byte _bPosHeight, byte _bPosWidth, int BlockData,   POINT[] _CollectPos, int CheckCount)
    {
        for (int i = 0; i < m_MakeItemList.Count; ++i)
        {
            if (m_MakeItemList[i].m_bPosHeight == _bPosHeight &&
                m_MakeItemList[i].m_bPosWidth == _bPosWidth)
            {
                return;
            }
        }

        G5_BoardItemPosition BoardPosition = new G5_BoardItemPosition();
        BoardPosition.SetPos(_bPosHeight, _bPosWidth);
        if (BlockData == -1)
        {
            BoardPosition.m_eBlock = enum_G5_Block.eG5_Block_None;
        }
        else
        {
            BoardPosition.m_eBlock = (enum_G5_Block)BlockData;
        }



        // Copies the first CheckCount points into the new entry; a point equal under == to one
        // already copied is reported over the network but still added.
        for (int i = 0; i < CheckCount; ++i)
        {

            POINT Point = new POINT(_CollectPos[i]);
            foreach(POINT Col in BoardPosition.M_CollectedList)
            {
                if(Col == Point)
                {
                    // 에러
                    ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("ItemMake Collect Error! Height : " + Point.m_Height + "    Width : " + Point.m_Width); 
                }
            }
            BoardPosition.M_CollectedList.Add(Point);
        }

        m_MakeItemList.Add(BoardPosition); 

        G5_Item_Manager Item_Manager = ST<G5_Item_Manager>.inst();

        // Each listed block type maps to one item creator, for example Gold to CreateLightning and
        // Silver to CreateIce; any other value, including -1, creates no item while the entry
        // stays in the list.
        switch (BlockData)
        {
            case (int)enum_G5_Block.eG5_Block_Gold:
                Item_Manager.CreateLightning();
                break;
            case (int)enum_G5_Block.eG5_Block_Silver:
                Item_Manager.CreateIce();
                break;
            case (int)enum_G5_Block.eG5_Block_Bronze:
                Item_Manager.CreateFire();
                break;
            case (int)enum_G5_Block.eG5_Block_DeadSkull:
                Item_Manager.CreateTimer();
                break;
            case (int)enum_G5_Block.eG5_Block_BombBetty:
                Item_Manager.CreateThunderBolt();
                break;
            case (int)enum_G5_Block.eG5_Block_Zombie:
                Item_Manager.CreateBlizzard();
                break;
            case (int)enum_G5_Block.eG5_Block_HealingBlock:
                Item_Manager.CreateMeteo();
                break;
            case (int)enum_G5_Block.eG5_Block_Eyeball:
                Item_Manager.CreateTimeMachine();
                break;
        }        

    }
	
	
	/// <summary>
	/// 삭제할 위치에 대한 리스트 전달.
	/// </summary>
	public List<G5_BoardPosition> GetExplosionList()
	{
		// Returns the live list, not a copy, so changes made by the caller show up here.
		return m_ExplosionList;
	}

    public List<G5_BoardPosition> GetComboBonus_ExplosionList()
	{
        // Returns the whole capacity-sized pool; read only the first
        // GetCountOfComboBouns_Explosion entries.
        return m_ComboBonus_ExplosionList;
	}

    public List<G5_BoardPosition> GetIceExplosionList()
    {
        // Returns the whole ice pool; read only the first GetCountOfIceExplosion entries.
        return m_IceExplosionList;
    }

    public List<G5_BoardPosition> GetComboBonus_IceExplosionList()
    {
        // Returns the whole combo-bonus ice pool; read only the first
        // GetCountOfComboBouns_IceExplosion entries.
        return m_ComboBouns_IceExplosionList;
    }


    public List<G5_BoardPosition> GetRegenList()
    {
        return m_RegenList;
    }

    public List<G5_BoardItemPosition> GetMakeItemList()
    {
        return m_MakeItemList;
    }


    /// <summary>
    /// Scans only the live entries of the pool, so stale entries from earlier rounds
    /// do not match or trigger AddMakeItemList.
    /// </summary>
    public void AddItemExplosionList(int CheckCount, byte _bPosHeight, byte _bPosWidth, int BlockData, POINT[] _CollectPos)
    {
        // The pool deduplicates positions, so at most one live entry matches and AddMakeItemList
        // runs at most once per call.
        for (int i = 0; i < m_ItemExplosionPoolCnt; ++i)
        {
            if (_bPosHeight == m_ItemExplosionList[i].m_bPosHeight &&
                _bPosWidth == m_ItemExplosionList[i].m_bPosWidth)
            {          
                AddMakeItemList(_bPosHeight, _bPosWidth, BlockData, _CollectPos, CheckCount);
            }
        }
    }

    /// <summary>
    /// 삭제되는 블럭의 총 개수를 리턴해준다.
    /// </summary>
    public int GetExplosionSize()
    {
        // Returns the same value as GetCountOfExplosion.
        return m_ExplosionList.Count;
    }

    /// <summary>
    /// Grade 1 or 2 picks the chance. Random.Range(0, 100) gives 0 to 99, so a chance of 30 returns
    /// 1 when the roll is 0 to 29, about 30% of calls, and a chance of 100 or more always returns
    /// 1. Any other grade is reported over the network and returns 0.
    /// </summary>
    public int GetProbability(int Grade)
    {
        if (Grade == 1)
        {
            if (m_No1_TwinsBlock_Probability > Random.Range(0,100))
            {
                return 1;
            }
        }
        else if(Grade == 2)
        {
            if (m_No2_TwinsBlock_Probability > Random.Range(0, 100))
            {
                return 1;
            }
        }
        else 
        { 
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Grade Error"); 
            return 0;
        }

        return 0;
    }

    #endregion
}

/// <summary>
/// Board position of an item to make, plus the cells collected for it, which AddMakeItemList fills.
/// </summary>
public class G5_BoardItemPosition : G5_BoardPosition
{
    public List<POINT> M_CollectedList = new List<POINT>();

    public G5_BoardItemPosition()
    {
        M_CollectedList.Clear();
    }
}
