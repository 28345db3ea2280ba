/// <summary>
/// Base for lobby screens: logs the current lobby on construction; Start and Update are required,
/// Clear and NetworkUpdate optional.
/// </summary>
public abstract class G5_OneLobbyBase
{
	public G5_OneLobbyBase()
	{
		ST<Util>.inst().Log("_______________________ [ " + G5_OneLobby.inst.mCurLobby + " ] _______________________");
	}

	public virtual void Clear()
	{
	}

	public abstract void Start();
	
	public abstract void Update();
	
	public virtual void NetworkUpdate(ref PACKET _ReceivedPacket)
	{
	}
}
