/// <summary>
/// Serializable record for one emblem, with a mode, a goal type, a value and four per-grade slots.
/// </summary>
[System.Serializable]
public class EmblemData
{
	public int mCode;
    public Constants.eGameMode m_eMode;
    
    /// <summary>
    /// Members take implicit values in declaration order, so inserting one shifts every later
    /// value; append new kinds only at the end.
    /// </summary>
    public enum TYPE
    {
		MAP_CLEAR_COUNT = 0,						/// 맵 클리어
		S_GRADE_COUNT_DUPLICATED,					/// s grade count - item can overlap
		S_GRADE_COUNT_NOT_DUPLICATED,				/// s grade count
		DUNGEON_METER_COUNT,						/// dungeon meter count - m Radio Button mean count
		DUNGEON_MAX_TIME,							/// dungeon stairs min - 3 Radio Button mean time limit
		WIN_COUNT,									/// winning count
		CONTINUOUS_WIN_COUNT,						/// continuous winning count
		LOST_COUNT,									/// losing count
		LEVEL,										/// level
		ITEM_COMPOSITION_COUNT,						/// item composition count
		TODAY_CONNECTION_COUNT,						/// today connection count
		FRIEND_COUNT,								/// friend count
		DART_COUNT,									/// dart count (not used)
		PLAY_COUNT_USING_CASHBLOCK,					/// play count using cash block
		JOYPOT_BUY_COUNT,							/// joypot buy count
		JOYPOT_MAKE_CHARACTER_COUNT,				/// joypot growth count
		JOYPOT_THREE_CHARACTER_SLOT_COUNT,			/// unlock 3 joypot slots
		TUTORIAL,									/// tutorial
    }
    
	public  TYPE       	m_eType;
	public  int       	mValue;
	public  int       	mGetSkil;

	/// <summary>
	/// Four slots, sized to line up index for index with mHsp_Grade.
	/// </summary>
	public int[] mCount     	= new int[4];
	public string[] mHsp_Grade 	= new string[4];
}
