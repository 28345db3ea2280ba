/// <summary>
/// Clear time and grade of the adventure map being played. The grade comes from the time left at
/// the clear, against the stage's S/A/B percents of the map time (DataManager's grade table).
/// </summary>
public class G5_Score_Manager
{
	public MyMap.Grade	M_eClearGrade	= MyMap.Grade.None;
	public float		M_TotalTime;		// map time
	public float		M_RemainTime;		// time left at the clear, bonus time excluded
	public bool			M_IsContinueGame;	// time ran out and the game was continued
	public AdGradeSet	M_AdGradeSet;

	/// <summary>
	/// A new game: no grade yet, so the result screen waits for CalculateClearGrade.
	/// </summary>
	public void Init()
	{
		M_eClearGrade		= MyMap.Grade.None;
		M_TotalTime			= 0f;
		M_RemainTime		= 0f;
		M_IsContinueGame	= false;
		M_AdGradeSet		= DataManager.GetAdGradeSet();
	}

	public void SetScoreTime(int _RemainTime)
	{
		M_TotalTime		= G5_GameUI.GetTimerMax();
		M_RemainTime	= _RemainTime;
	}

	/// <summary>
	/// The least time left that still gives _Grade on the current stage; 0 for C.
	/// </summary>
	public float GetGradeTime(MyMap.Grade _Grade)
	{
		int nStage = GlobalMyInfo.m_StageData.CurrentStage;
		int nPercent = 0;
		switch (_Grade)
		{
		case MyMap.Grade.S: nPercent = M_AdGradeSet.S_Percent[nStage]; break;
		case MyMap.Grade.A: nPercent = M_AdGradeSet.A_Percent[nStage]; break;
		case MyMap.Grade.B: nPercent = M_AdGradeSet.B_Percent[nStage]; break;
		}
		return M_TotalTime * nPercent / 100f;
	}

	public MyMap.Grade CalculateClearGrade()
	{
		M_eClearGrade = MyMap.Grade.C;
		for (MyMap.Grade grade = MyMap.Grade.S; grade > MyMap.Grade.C; --grade)
		{
			if (M_RemainTime >= GetGradeTime(grade))
			{
				M_eClearGrade = grade;
				break;
			}
		}
		return M_eClearGrade;
	}
}
