/*
 * Holds the block game's shared tuning values (field names, speeds, delays, grid size and spacing)
 * and turns the grid constants into a board origin and center cell. The grid width, height and gap
 * are static, so every caller sees the same board geometry. The other values are per-instance and
 * are set on the component.
 */
using UnityEngine;

public class G5_Global : MonoBehaviour
{
    public string NameOfField_Block = "Fd_Block";
    public string NameOfField_Board = "Fd_Board";
    public string NameOfField_Layer = "Fd_Layer";
    public float m_AutoHintDelay = 5.0f;
    public int m_LimitLevelForEquip = 6;
    public float m_SpeedOfSwapping = 9.0f;
    public float m_SpeedOfDragdown = 8.0f;
    public float m_SpeedOfCollecting = 10.0f;
    public float m_SpeedOfMixing = 3.0f;
    public float m_SpeedOfGoNextStage = 1.5f;
    public float m_SpeedOfThrowItem = 3.0f;

	public static Texture2D DefaultPhoto;

    /// <summary>
    /// The board geometry below is static and feeds GetBlocksInitialPosition and GetCenterIndex, so
    /// changing it affects every instance.
    /// </summary>
    public static float m_GapX = 1.5f;
    public static float m_GapY = 1.5f;
    public static int m_TotalCountWidth = 10;
    public static int m_TotalCountHeight = 8;

    public Vector3 m_InitializePos_Block = new Vector3(0, 0, 0);
	public Vector3 m_CurrentPos_Camera;
    public static bool IsOpenedNotice = false;
    
    // 드랍 다트
	public int m_TotalFieldWidth_DG = 5;
    public int m_FrontContinueLineWidth = 3;
    public int m_BackContinueLineWidth = 8;
    public int m_ShowLineCount_Front = 3;
    public int m_ShowLineCount_Back = 2;

	public uint StartMapCode_DG = 51010000;
    
	public void Start()
	{
		DefaultPhoto = (Texture2D)Resources.Load("sound/facebookNoPhoto");
	}
	
    public void SetBlocksInitialPosition(Vector3 _InitializePosition)
    {
        m_InitializePos_Block = _InitializePosition;
    }

    /// <summary>
    /// Moves the stored position left and down by half the grid, halving with integer division.
    /// With 10x8 cells and a gap of 1.5, a stored (0,0) gives (-7.5, -6, fixedZ), and an odd width
    /// of 11 still halves to 5.
    /// </summary>
    public Vector3 GetBlocksInitialPosition(float fixedZ)
    {
        return new Vector3(m_InitializePos_Block.x - (m_TotalCountWidth / 2) * m_GapX, m_InitializePos_Block.y - (m_TotalCountHeight / 2) * m_GapY, fixedZ);
    }

    public POINT GetCenterIndex()
    {
        // With the default 10x8 grid the center index is (5, 4).
        return new POINT(m_TotalCountWidth / 2, m_TotalCountHeight / 2);
    }
}
