/// <summary>
/// Serializable record of one tutorial guide: its type, maximum count, opening mode, two opening
/// values, and the string and item numbers it uses.
/// </summary>
[System.Serializable]
public class GuideData
{
	/// <summary>
	/// Values run from 0 to 22 in order; NONE_GUIDE sits after MAX_COUNT, so it lies outside the
	/// counted range.
	/// </summary>
	public enum GuideType	{ First_Guide = 0			///< 0 
								, BASIC_CONTROL			///< 1
								, BOMB_USE1				///< 2
								, BOMB_USE2				///< 3
								, DOUBLEBOARD_USE		///< 4
								, TRIPLEBOARD_USE		///< 5
								, CHAIN_USE				///< 6
								, LIGHTNING_USE			///< 7
								, ICE_USE				///< 8 
								, FIRE_USE				///< 9
								, COMBO_USE				///< 10
								, ITEM_MIX_USE			///< 11
								, SCROLL_USE			///< 12
								, ENTER_JOYPOT			///< 13
								, ENTER_NONSTOP			///< 14
								, ENTER_MULTI			///< 15
							    , PAY_ITEM_USE			///< 16
								, PAY_ITEM_GIVE1			///< 17
								, PAY_ITEM_GIVE2			///< 18
								, PAY_ITEM_GIVE3			///< 19
								, JOYPOT_USE			///< 20
								, MAX_COUNT				///< 21
								, NONE_GUIDE			///< 22							   
	};

	public GuideType	Type;
	public int  	Max_Count;
	public Constants.eGameMode    Open_Mode;		///< 0 기본, 1-스테이지모드, 2-조이팟모드, 3-논스톱 포함
	public int      Open_Value1;
	public int      Open_Value2;
	public int 		Get_String_No;
	public int  	Get_Item_No;
}
