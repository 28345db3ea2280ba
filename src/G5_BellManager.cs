/// <summary>
/// Tracks a bell gauge counter against a maximum and a first-in, first-out queue of item codes
/// capped at a maximum count. Initialize or Initialize_DG must run first: each creates the list,
/// zeroes the gauge, sets the cap to three and reads the gauge maximum from the current map's
/// Item_CreatBlock value. The gauge changes only through its property setter, and IsFullGauge
/// compares it with that maximum.
/// </summary>
public class G5_BellManager
{
	/*****************************
	*           변수 부
	*****************************/
	int		m_CurrentBellGage		= 0;						// 종 게이지
	int		m_MaxItemCount			= 0;						// 아이템 최대 보유 수

	int		m_MaxBellGage			= 0;						// 종 게이지 최대치
	/// <summary>
	/// Null until an Initialize method runs, so any member that touches the list throws before
	/// then.
	/// </summary>
	System.Collections.Generic.List<int>	m_ItemCodeList;


	/*****************************
	*       원격 접근자 부
	*****************************/
	public int M_CurrentBellGauge {
		get { return m_CurrentBellGage; }
		set { m_CurrentBellGage = value; }
	}

	public int M_HasItemCount {
		get { return m_ItemCodeList.Count; }
	}

	public System.Collections.Generic.List<int> M_ItemCodeList {
		get { return m_ItemCodeList; }
		set { m_ItemCodeList = value; }
	}
	
	public int M_MaxItemCount {
		get { return m_MaxItemCount; }
		set { m_MaxItemCount = value; }
	}

	public int M_MaxBellGage
	{
		get { return m_MaxBellGage; }
	}

	// 소멸자
	~G5_BellManager()
	{}
	
	/*****************************
	*          초기화 부
	*****************************/
	public void Initialize()
	{
		m_ItemCodeList		= new System.Collections.Generic.List<int>();
		m_CurrentBellGage	= 0;
		m_MaxItemCount		= 3;
        // Multi mode reads the multiplayer map table; every other mode reads the default one.
        if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi)
            m_MaxBellGage = (int)DataManager.GetMapData_Multi(GlobalMyInfo.m_StageData.CurrentMapCode).Item_CreatBlock;
        else
		    m_MaxBellGage = (int)DataManager.GetMapData(GlobalMyInfo.m_StageData.CurrentMapCode).Item_CreatBlock;
	}
	
	/*****************************
	*           나머지 
	*****************************/
	public void Initialize_DG()
	{
		m_ItemCodeList		= new System.Collections.Generic.List<int>();
		m_CurrentBellGage	= 0;
		m_MaxItemCount		= 3;
		
		m_MaxBellGage		= (int)DataManager.GetMapData_DG( GlobalMyInfo.CurrentMapCode ).Item_CreatBlock ;
	}
	
	public void PushItem(int _itemCode)
	{
		// With the cap of 3, a fourth push is dropped without notice.
		if ( IsFullItem() )
			return;
			
		m_ItemCodeList.Add(_itemCode);
	}
	
	public void PopItem()
	{
		if ( m_ItemCodeList.Count == 0 )
			return;

		// Index 0 holds the oldest pushed code, so items leave in arrival order.
		m_ItemCodeList.RemoveAt(0);
	}
	
	public void PopItem_All()
	{
		m_ItemCodeList.Clear();
	}

	public bool IsFullItem()
	{
		if ( m_ItemCodeList.Count >= m_MaxItemCount )
			return true;
		
		return false;
	}
	
	public bool IsFullGauge()
	{
		// A maximum of 0 makes the gauge count as full right after initialization.
		if(m_CurrentBellGage >= m_MaxBellGage)
			return true;
			
		return false;
	}
	
}
