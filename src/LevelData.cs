/// <summary>
/// Serializable record holding one level's experience value in m_nExp.
/// </summary>
[System.Serializable]
public class LevelData
{
    public int m_nExp;
}
