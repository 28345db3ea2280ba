/*
 * Runs ICommand objects one at a time in FIFO order. Initialize must run before any other call,
 * because the list is null until then. Each update executes the front command until it reports
 * completion, then releases and removes it.
 */
using UnityEngine;
using System.Collections.Generic;


public class CommandList
{
	List<ICommand> m_Commands;
	public bool	m_IsPauseUpdate;
	public bool m_EnablePush;

	public CommandList() {}

	public void Initialize( )
	{		
		m_EnablePush = true;
		m_IsPauseUpdate = false;
		m_Commands = new List<ICommand>();
	}

	public ICommand GetCurrent()
	{
		if( isEmptyQueue() == true )
			return null;

		return m_Commands[ 0 ];
	}

	/// <summary>
	/// Does nothing while m_EnablePush is false, so pushes made then are lost rather than deferred.
	/// </summary>
	public void pushClass(ICommand pCommand)
	{
		string strCommandName = pCommand.GetType().ToString ();

		if (m_EnablePush == false)
			return;

		m_Commands.Add (pCommand);
	}

	public void popClass()
	{
		if( isEmptyQueue() == true)
			return;

		ICommand pCommand = m_Commands[ 0 ];

		pCommand.release();
		m_Commands.RemoveAt(0);
	}

	/// <summary>
	/// Counts the commands first and then pops that many, releasing each one; the list is null
	/// afterwards, so Initialize must run again before reuse.
	/// </summary>
	public void deleteAll()
	{
		int countOfObjects = countOfQueue();
		for( int i = 0; i < countOfObjects; ++i)
		{
			popClass();
		}

		m_Commands = null;
	}


	public int countOfQueue()
	{
		return m_Commands.Count;
	}

	public bool isEmptyQueue()
	{
		return (m_Commands.Count == 0);
	}

	/// <summary>
	/// Returns true only on the call that pops a completed command. A command that completes during
	/// execute is removed on the next call, so the following command starts one update later.
	/// </summary>
	public bool update()
	{
		bool result = false;

		if (m_IsPauseUpdate == true)
			return false;

		if( isEmptyQueue() == true )
			return false;

		ICommand pCommand = m_Commands[ 0 ];

		if( pCommand.isCompleted() == true)
		{
			popClass();
			result = true;
		}
		else
			pCommand.execute();
		return result;
	}

	public List<ICommand> GetCommandList()
	{
		return m_Commands;
	}

}
