/*
 * Moves the object from its start position toward the object named by m_ID over the base delay,
 * finding the target again each frame so it follows it. When execute runs, the object snaps onto
 * the target.
 */
using UnityEngine;

public class Moving : AfterDelay
{
	public enum Type
	{
		Line,
		Curve,
	}

	Vector3 m_InitializePos;
	Vector3 m_EndPos;

	public Type		m_MovingType	;

	protected override void Start()
	{
		base.Start();
		m_InitializePos = new Vector3( 0,0,0 );
		m_InitializePos = transform.position;
		
		m_EndPos = new Vector3( 0,0,0 );
	
		if (m_ID == null)	//ID가 설정 안된놈이 들어오면 메시지를 쏭쏭~
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(" not setting --> End ");
	}

	Vector3 GetFinishPos()
	{
		GameObject finish = GameObject.Find(m_ID);
		if (finish == null)			//만약에 찾지 못하면 ㅋ
		{
			return Vector3.forward;
		}

		return finish.transform.position;
	}

	protected override void Update()
	{
		base.Update();

		if (m_DidIt)
			return;

		float t = m_Current / m_Delay;
		m_EndPos = GetFinishPos();

		// Slerp treats both positions as vectors from the world origin, so the path arcs around
		// that origin.
		if (m_MovingType == Type.Line)			//Lerp 직선 이동
			transform.position = Vector3.Lerp(m_InitializePos, m_EndPos, t);
		else										//Slerp 곡선 이동
			transform.position = Vector3.Slerp(m_InitializePos, m_EndPos, t);
	}

	protected override void execute()
	{
		m_EndPos = GetFinishPos();
		transform.position = m_EndPos;
	}
}
