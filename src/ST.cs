/// <summary>
/// The one shared instance of T, made with new T() on the first call and kept for the life of the
/// program. The main, network and keep-alive threads all call inst(), so the first creation is
/// locked. A MonoBehaviour made here is not a scene component, so Unity never calls its Start.
/// </summary>
public class ST<T> where T : class, new()
{
    static volatile T m_Instance = null;
    static readonly object m_Lock = new object();

    public static T inst()
    {
        if (m_Instance == null)
        {
            lock (m_Lock)
            {
                if (m_Instance == null)
                    m_Instance = new T();
            }
        }
        return m_Instance;
    }
}
