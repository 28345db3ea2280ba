/*
 * Lets the player drag the play camera with the right mouse button, kept inside a rectangle built
 * from the board size. Initialize_LimitRect computes that rectangle from the "G5_Script" object's
 * position and enables an axis only when the board is larger than the default 10 by 8 on it.
 * Update then moves the camera by mouse motion and pushes it back inside the bounds. All state is
 * static and shared by every caller. Start resets it, so Start must run before
 * Initialize_LimitRect.
 */
using UnityEngine;

public class G5_PlayCamera : UnityEngine.MonoBehaviour
{
    private const int Default_Width = 10;
    private const int Default_Height = 8;

    private static Vector3 m_InitialPosition;
    protected static Vector3 m_CurrentPosition;
    private static Vector3[] m_vLimit;
    private static Rect rcBound;
    private static bool m_IsMoving = false;

    private static bool m_Enable_MovingAxisX = false;
    private static bool m_Enable_MovingAxisY = false;
    private static bool m_Enable = false;

    private static float m_SizeX = 1.5f;
    private static float m_SizeY = 1.5f;
    private static Vector3 m_vCameraViewRightTop = new Vector3(0.0f, 0.0f, 0.0f);
    private static Vector3 m_vCameraViewLeftBottom = new Vector3(1.0f, 1.0f, 0.0f);

    public static float m_Speed = 50.0f; //drag speed control

    public static Vector3 M_CurrentPosition
    {
        get { return m_CurrentPosition; }
        set { m_CurrentPosition = value; }
    }

    public static bool M_IsMoving
    {
        get { return m_IsMoving; }
    }

    public static bool M_Enable
    {
        get
        {
            return m_Enable;
        }
        set
        {
            m_Enable = value;
            // Turning the camera off also ends any drag in progress.
            if (m_Enable == false)
                m_IsMoving = false;
        }
    }

    private void Start()
    {
        m_Enable_MovingAxisY = m_Enable_MovingAxisX = m_Enable = m_IsMoving = false;
        m_CurrentPosition = new Vector3();

        m_InitialPosition = transform.position;

        rcBound = new Rect();
    }

    public static void Recovery_InitialPos()
    {
        m_CurrentPosition = m_InitialPosition;
        // The snap happens on the next Update, which then skips input for that frame.
        _IsR = true;
    }

    public static bool _IsR = false;
    // Update is called once per frame
    private void Update()
    {
        if(_IsR)
        {
            transform.position = m_InitialPosition;
            _IsR = false;
            return;
        }

        if (m_Enable == false)
            return;

        if (Input.GetMouseButtonDown(1))
        {
            m_IsMoving = true;
        }

        if (Input.GetMouseButtonUp(1))
        {
            m_IsMoving = false;
        }

        if (Input.GetMouseButton(1))
        {
            Vector3 MovingVector = new Vector3(0.0f, 0.0f, 0.0f);
            // The camera moves opposite to the mouse: a Mouse X of 0.1, at speed 50 in a 0.02 s
            // frame, shifts x by -0.1.
            if (m_Enable_MovingAxisX)
                MovingVector.x = (Vector3.right.x) * (-Input.GetAxis("Mouse X")) * m_Speed * Time.deltaTime;

            if (m_Enable_MovingAxisY)
                MovingVector.y = (Vector3.up.y) * (-Input.GetAxis("Mouse Y")) * m_Speed * Time.deltaTime;

            // Mouse Move을 통한 카메라 이동을 구현한다.
            transform.Translate(MovingVector);
            m_CurrentPosition = transform.position;

            // m_vCameraViewRightTop holds viewport (0,0) and m_vCameraViewLeftBottom holds (1,1),
            // and each is mapped to world space after the move.
            Vector3 v_vCameraViewRightTop = Camera.mainCamera.ViewportToWorldPoint(m_vCameraViewRightTop);
            Vector3 v_vCameraViewLeftBottom = Camera.mainCamera.ViewportToWorldPoint(m_vCameraViewLeftBottom);

            if (m_Enable_MovingAxisX)
            {
                // Any overshoot past a bound is added back: a corner at x -12 with xMin at -10
                // moves the camera by +2. Only one side of each axis is corrected per frame.
                if (v_vCameraViewLeftBottom.x < rcBound.xMin)
                {
                    m_CurrentPosition.x += (rcBound.xMin - v_vCameraViewLeftBottom.x);
                }
                else if (v_vCameraViewRightTop.x > rcBound.xMax)
                {
                    m_CurrentPosition.x -= (v_vCameraViewRightTop.x - rcBound.xMax);
                }
            }

            if (m_Enable_MovingAxisY)
            {
                if (v_vCameraViewRightTop.y < rcBound.yMin)
                {
                    m_CurrentPosition.y += (rcBound.yMin - v_vCameraViewRightTop.y);
                }
                else if (v_vCameraViewLeftBottom.y > rcBound.yMax)
                {
                    m_CurrentPosition.y -= (v_vCameraViewLeftBottom.y - rcBound.yMax);
                }
            }

            transform.position = m_CurrentPosition;
        }
    }

    public static void Initialize_LimitRect(int _Width, int _Height)
    {
        m_vLimit = new Vector3[4];
        for (int i = 0; i < 4; i++)
         m_vLimit[i] = new Vector3();

        GameObject StartBlock_G5 = GameObject.Find("G5_Script");

        for (int i = 0; i < m_vLimit.Length; i++)
        {
            // Each corner starts half a cell (0.75) right of and above the anchor object, and 5
            // units further along z.
            m_vLimit[i] = StartBlock_G5.transform.position;
            m_vLimit[i].x += m_SizeX * 0.5f;
            m_vLimit[i].y += m_SizeY * 0.5f;
            m_vLimit[i].z += 5.0f; // 사각형 이미지의 Z축 방향을 기준으로 카메라의 z범위를 정함
        }

        // For example, with the anchor at the origin and a 12x10 board, corner 0 is (0.75, 0.75)
        // and corner 3 is (-17.25, -14.25), so x runs from -17.25 to 3.9 and y from -14.25 to
        // 0.75.
        m_vLimit[1].x -= _Width * m_SizeX;
        m_vLimit[2].y -= _Height * m_SizeY;
        m_vLimit[3].x = m_vLimit[1].x;
        m_vLimit[3].y = m_vLimit[2].y;

        rcBound.xMax = m_vLimit[0].x + 3.15f;
        rcBound.xMin = m_vLimit[3].x;
        rcBound.yMax = m_vLimit[0].y;
        rcBound.yMin = m_vLimit[3].y;

        m_Enable_MovingAxisX = true;
        m_Enable_MovingAxisY = true;

        // A board with 10 columns or fewer, or 8 rows or fewer, disables dragging on that axis.
        if (_Width <= Default_Width)
        {
            m_Enable_MovingAxisX = false;    
        }

        if (_Height <= Default_Height)
        {
            m_Enable_MovingAxisY = false;    
        }
            
    }
}
