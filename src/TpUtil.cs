using System;
using UnityEngine;

/// <summary>
/// Time and small helpers for the joypot and dart code. The two long time formats are part of the
/// server contract, so the server must send and expect the same ones:
/// - LongToDateTime / DateTimeToLong: the server's wall-clock time as the decimal digits
///   yyyyMMddHHmmss in a long, e.g. 2013-09-26 14:05:09 is 20130926140509 (the format of
///   Last_Login_Date). Used for the joypot times (care dates, start time, server time) and in the
///   joypot part of the save file.
/// - LongToDateTime_Seconds: seconds since 1970-01-01 00:00:00 (a C time_t), used for the dart
///   times tmCurrent and tmLastDartDate. Only differences between two of them are used.
/// </summary>
public static class TpUtil
{
    static readonly DateTime m_Epoch = new DateTime(1970, 1, 1, 0, 0, 0);

    public static DateTime LongToDateTime(long lDate)
    {
        return new DateTime((int)(lDate / 10000000000L), (int)(lDate / 100000000L % 100), (int)(lDate / 1000000L % 100),
                            (int)(lDate / 10000L % 100), (int)(lDate / 100L % 100), (int)(lDate % 100));
    }

    public static long DateTimeToLong(DateTime date)
    {
        return date.Year * 10000000000L + date.Month * 100000000L + date.Day * 1000000L
             + date.Hour * 10000L + date.Minute * 100L + date.Second;
    }

    public static DateTime LongToDateTime_Seconds(long lSeconds)
    {
        return m_Epoch.AddSeconds(lSeconds);
    }

    /// <summary>
    /// Whole minutes from datePrev to dateCur, cut toward zero.
    /// </summary>
    public static int GetElapsedMin(DateTime dateCur, DateTime datePrev)
    {
        return (int)dateCur.Subtract(datePrev).TotalMinutes;
    }

    public static DateTime min(DateTime a, DateTime b)
    {
        return (a < b) ? a : b;
    }

    public static int max(int a, int b)
    {
        return (a > b) ? a : b;
    }

    /// <summary>
    /// Plays clip number nIndex of the object's ChangeAnimation; an object without one is left as
    /// it is.
    /// </summary>
    public static void SetJoyAniIndex(GameObject obj, int nIndex)
    {
        ChangeAnimation ani = obj.GetComponent<ChangeAnimation>();
        if (ani != null)
            ani.ByIndex(nIndex);
    }
}
