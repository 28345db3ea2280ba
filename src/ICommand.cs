/*
 * Base class for the commands that CommandList queues. Subclasses supply execute and release and
 * mark themselves finished through SetIsComplete.
 */
using UnityEngine;

public abstract class ICommand
{
	protected bool m_IsComplete;

	public abstract void release();
	public abstract void execute();

	/// <summary>
	/// A new command starts incomplete, so CommandList executes it at least once.
	/// </summary>
	public ICommand()
	{
		SetIsComplete(false);
	}

	public void	SetIsComplete( bool _Complete )
	{
		m_IsComplete = _Complete;
	}

	public bool isCompleted()
	{
		return m_IsComplete;
	}
}
