/*
 * Keeps an on/off mark for each cell of a grid: initialize allocates it cleared, push marks a
 * cell, pop clears it and find reads it. initialize must run before any other call.
 */
using UnityEngine;

public class G5_IgnoreBlockList
{
    private bool[,] m_Array;

    public G5_IgnoreBlockList()
    {
    }

    ~G5_IgnoreBlockList()
    {
        m_Array = null;
    }

    public void initialize(int TotalSizeX, int TotalSizeY)
    {
        // The array is indexed [y, x], so every accessor puts its height argument first.
        m_Array = new bool[TotalSizeY, TotalSizeX];

        for (int i = 0; i < TotalSizeX; i++)
        {
            for (int j = 0; j < TotalSizeY; j++)
            {
                m_Array[j, i] = false;
            }
        }
    }

    public bool find(int _Width, int _Height)
    {
        // Negative coordinates read as unmarked instead of indexing the array.
        if (_Width < 0 || _Height < 0) return false;

        return m_Array[_Height, _Width];
    }

    public bool find(POINT _point)
    {
        return find(_point.m_Width, _point.m_Height);
    }

    public void push(int _Widh, int _Height)
    {
        m_Array[_Height, _Widh] = true;
    }

    public void push(POINT _index)
    {
        push(_index.m_Width, _index.m_Height);
    }

    public void pop(int _Widh, int _Height)
    {
        m_Array[_Height, _Widh] = false;
    }

    public void pop(POINT _index)
    {
        pop(_index.m_Width, _index.m_Height);
    }
}
