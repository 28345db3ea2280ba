using System.Collections.Generic;

/// <summary>
/// Kick events queued by the heartbeat thread for the main loop to read.
/// </summary>
public static class KeepAliveEventor
{
	public static bool IsOn;

	private static Queue<eKeepAliveEvent> m_qEvents = new Queue<eKeepAliveEvent>();

	public static void Clear() { lock (m_qEvents) { m_qEvents.Clear(); } }
	/// <summary>
	/// The queue is locked, since Kick calls this from the heartbeat thread.
	/// </summary>
	public static void addEvent( eKeepAliveEvent _Event ) { lock (m_qEvents) { m_qEvents.Enqueue(_Event); } }

	// 정보가 없을땐 eKeepAliveEvent.None
	public static eKeepAliveEvent popEvent()  
	{
		eKeepAliveEvent _RET = eKeepAliveEvent.None;
		lock (m_qEvents)
		{
			if(m_qEvents.Count > 0 ) 
			{ 
				_RET = m_qEvents.Dequeue(); 
			}
		}
		
		return _RET;
	}
};
