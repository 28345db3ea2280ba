/*
 * Holds a player's saved record as public fields: member number, money, level, experience, offline
 * gains, play and shop counters, and win and loss totals. Unset counters start at zero and the
 * princess name starts empty.
 */
using System;

public class CMySaveInfo
{
    public Int64 m_MemberNo;
    public int m_MaxMeter;
    public int m_nCash;
    public int m_nCoin;
    public int nLevel;
    public int mExp;
    public int m_nObtained_Offline_Coin;
    public int m_nObtained_Offline_Exp;

    public int m_NowPlayTime        = 0;
    public int m_nTodayConnectionCount = 0;

    public int m_nEmblemFromDartCount   = 0;
    public int m_nPlayCountUsingCashBlock = 0;
    public int m_nJoypotBuyCount         = 0;
    public int m_nJoypotMakeCharCount    = 0;
    public int m_nJoypotThreeCharPerLine = 0;

    public int m_nWinCount      = 0;
    public int m_nLostCount     = 0;
    public string m_PrincessName = string.Empty;

    public CMySaveInfo()
    {

    }
}
