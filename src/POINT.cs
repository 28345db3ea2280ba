/// <summary>
/// A cell index on the board: m_Width is the column and m_Height the row. It is a class, so a
/// holder such as G5_IPos can share the caller's POINT. == compares the two indexes, not the
/// references, so a copy made with POINT(POINT) equals its source.
/// </summary>
public class POINT
{
    public int m_Width;
    public int m_Height;

    public POINT()
    {
        m_Width = 0;
        m_Height = 0;
    }

    public POINT(int width, int height)
    {
        m_Width = width;
        m_Height = height;
    }

    public POINT(POINT other)
    {
        m_Width = other.m_Width;
        m_Height = other.m_Height;
    }

    public static bool operator ==(POINT a, POINT b)
    {
        if ((object)a == null || (object)b == null)
            return (object)a == (object)b;
        return a.m_Width == b.m_Width && a.m_Height == b.m_Height;
    }

    public static bool operator !=(POINT a, POINT b)
    {
        return !(a == b);
    }
}
