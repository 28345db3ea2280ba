//==========================================================
// 모험 맵을 어디서 부터 이동할 것인가 체크 하기 위해 쓴다.
//==========================================================


public class AdventureMapLoad
{
    /// <summary>
    /// Tracks where a map load stands; MAX_AMT only marks the count and is not a real state.
    /// </summary>
    public enum ADVENTURE_MAP_LOAD_TYPE // 수정할 상황이 생기면 위치 변경 해 주세요.
    {
        AMT_NONE = 0,
        AMT_LOAD_BEGIN,
        AMT_LOAD_END,

        MAX_AMT,
    };

    public ADVENTURE_MAP_LOAD_TYPE m_eAdventureMapLoad;

    public bool m_bOnlyAdventureMapLoad;
    public bool m_bFirstLoading;

    /// <summary>
    /// bFirstLoading is set true once here; clearing the load info later leaves it untouched.
    /// </summary>
    public AdventureMapLoad()
    {
        bFirstLoading = true;
        ClearAdventureMapLoadInfo();
    }

    // 모험 맵 로드 타입을 set, get 한다.
    public ADVENTURE_MAP_LOAD_TYPE eAdventureMapLoad
    {
        get { return m_eAdventureMapLoad; }
        set { m_eAdventureMapLoad = value; }
    }

    // 모험 맵 로드 타입이 오직 모험일 때인지 set, get 한다.
    public bool bOnlyAdventureMapLoad
    {
        get { return m_bOnlyAdventureMapLoad; }
        set { m_bOnlyAdventureMapLoad = value; }
    }

    // 모험 맵 로드가 첫 로딩인지 set, get 한다.( 한 번만 발생한다. )
    public bool bFirstLoading
    {
        get { return m_bFirstLoading; }
        set { m_bFirstLoading = value; }
    }

    // 모험 맵 로드 타입을 초기화 한다.( eADVENTURE_MAP_LOAD_TYPE의 AMT_NONE, bOnlyAdventureMapLoad를 false로 초기화 하는 것이다. )
    public void ClearAdventureMapLoadInfo()
    {
        m_bOnlyAdventureMapLoad = false;
        m_eAdventureMapLoad = ADVENTURE_MAP_LOAD_TYPE.AMT_NONE;
    }
}
