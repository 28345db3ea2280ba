/*
 * Invitation record: host, guest, room, channel, a time and a 60-second constant.
 */
using System;


public class stInvite
{
    public const float AvaliableSec = 60.0f;

    public DateTime _Time;

    public string Host_Name;
    public Int64 Host_MemberNo;

    public string Guest_Name;
    public Int64 Guest_MemberNo;

    public int Room_ID;

    public int Channel_ID;
}
