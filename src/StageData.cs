using UnityEngine;

/// <summary>
/// Serializable record tying a stage number to an emblem code.
/// </summary>
[System.Serializable]
public class StageData
{
	public int m_nIndex;	// 스테이지 번호
	public int mEmbCode;	// 엠블럼 코드
}
