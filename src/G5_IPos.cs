/*
 * Converts between a board cell index and a world position, using G5_Global's first block position
 * and the per-cell gaps. IndexToCenterPos computes Pos from Index. PosToIndex scans the rows and
 * columns to find the cell that holds a point. SetPos and PosToBlocksCenterPos chain the two to
 * snap a point to its cell's position.
 */
using UnityEngine;

public class G5_IPos  
{
	public  POINT   Index                       = new POINT();
	private G5_Global mGlobal;
	public Vector3  Pos;
	public float    Rate;

    public G5_IPos()
    {
		mGlobal			 = ST<G5_Global>.inst();
		
        Index.m_Width    = 0;
        Index.m_Height   = 0;
        
        // Constructors leave Pos at zero; it matches the cell only after SetIndex or
        // IndexToCenterPos.
        Init(Index, new Vector3(0, 0, 0), 0);
    }

    public G5_IPos(int _width, int _height)
    {
		mGlobal			 = ST<G5_Global>.inst();
		
        Index.m_Width    = _width;
        Index.m_Height   = _height;
    
        Init(Index, new Vector3(0, 0, 0), 0);
    }

    public G5_IPos(POINT _index)
    {
        mGlobal = ST<G5_Global>.inst();

        // Keeps the caller's POINT itself, so a later SetIndex also changes that caller's POINT.
        Index = _index;

        Init(_index, new Vector3(0, 0, 0), 0);
    }

	public void Init(POINT _index, Vector3 _vector3, float _rate)
    {
		Index = _index;
		Pos = _vector3;
		Rate = _rate;
	}

    public void SetIndex(POINT _index)
    {
        SetIndex(_index.m_Width, _index.m_Height);
    }

    public void SetIndex(int _width, int _height)
    {
        Index.m_Width = _width;
        Index.m_Height = _height;

        IndexToCenterPos();
    }

    public bool SetPos(Vector3 _Input)
    {
		bool result = false;
		
        if (PosToIndex(_Input) == true)
        {
            result = IndexToCenterPos();
        }

		return result;
	}

	public void PosToBlocksCenterPos(Vector3 _Input, out Vector3 _CenterPos)
    {
        // Array Index를 얻고,
        if (PosToIndex(_Input) == true)
        {
            // Index에 의거해 Vector3 형태의 Center 위치를 얻는다.
            IndexToCenterPos();
        }
        else
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("G5_Log_Index To Pos Failed");
        }

        _CenterPos = Pos;
    }

    /// <summary>
    /// Cells grow toward smaller x and y. With first block position (x0, y0) and index (2, 3), Pos
    /// becomes (x0 - 2*GapX, y0 - 3*GapY), and z is left as it was.
    /// </summary>
    public bool IndexToCenterPos()
    {
        // Index -> Pos
        float left = Index.m_Width * G5_Global.m_GapX;
        float top  = Index.m_Height * G5_Global.m_GapY;

        Pos.x = mGlobal.m_InitializePos_Block.x - left;
        Pos.y = mGlobal.m_InitializePos_Block.y - top;

        return true;
    }
	
	/// <summary>
	/// A cell covers x in (cx - GapX, cx] and y in (cy - GapY, cy]; Index is written only when both
	/// match.
	/// </summary>
	public bool PosToIndex(Vector3 _Input)
    {
        bool result = false;

        Vector3 c_CenterPos = mGlobal.m_InitializePos_Block;

        for (byte j = 0; j < G5_Global.m_TotalCountHeight; ++j)
        {
            if (c_CenterPos.y >= _Input.y && _Input.y > (c_CenterPos.y - G5_Global.m_GapY))
            {
                for (byte i = 0; i < G5_Global.m_TotalCountWidth; ++i)
                {
                    if (c_CenterPos.x >= _Input.x && _Input.x > (c_CenterPos.x - G5_Global.m_GapX))
                    {
                        Index.m_Width   = i;
                        Index.m_Height  = j;

                        result =  true;
						break;
                    }

                    c_CenterPos.x -= G5_Global.m_GapX;
                }

                // Once a row matches, the scan stops even if no column did, so the result stays
                // false.
                break;
            }

			c_CenterPos.y -= G5_Global.m_GapY;
        }
		
		return result;
    }
}
