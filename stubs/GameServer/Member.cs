// Stand-in for the game server's member records: what the server keeps in memory for each member
// number while it runs (nothing is written to disk).
using System;
using System.Collections.Generic;

public class Member
{
    public long MemberNo;
    public ushort Uid;
    public string NickName;
    public DateTime LastLogin = DateTime.Now;
    public Connection Conn;

    public int Coin, Cash;
    public uint Exp;
    public uint Win, Lose, StraightCur, StraightMax;
    public int LocalInfo;
    public int Guide;
    public string PrincessName = string.Empty;
    public uint DungeonMax;
    public bool Recommended;

    // Adventure grades per stage 0..4: map code to rank (enum_MapRankState).
    public Dictionary<uint, int>[] Maps = { new Dictionary<uint, int>(), new Dictionary<uint, int>(),
        new Dictionary<uint, int>(), new Dictionary<uint, int>(), new Dictionary<uint, int>() };
    public Dictionary<int, uint> Emblems = new Dictionary<int, uint>();
    public int Darts;
    public DateTime LastThrow = DateTime.MinValue;
    // Free equip items, counted in the order of their codes (Constants.EquipItem_Start_Code on).
    public uint[] FreeItems = new uint[6];
    public List<Gift> Gifts = new List<Gift>();
    public uint NextGiftUid = 1;

    public JoyLine[] Lines;
    public uint RepJoy, RepPot, RepSeedLevel, RepSeedState;
    public long CareEndDate;

    // Two-player room state.
    public Room Room;
    public bool Ready, Loaded;
    public uint Remain;

    public Member(long memberNo, ushort uid, int lineCount)
    {
        MemberNo = memberNo;
        Uid = uid;
        Lines = new JoyLine[lineCount];
        for (int i = 0; i < lineCount; i++)
            Lines[i] = new JoyLine();
    }

    public void AddGift(uint code, string from)
    {
        Gift g = new Gift();
        g.Uid = NextGiftUid++;
        g.Code = code;
        g.From = from;
        Gifts.Add(g);
    }
}

public class Gift
{
    public uint Uid, Code;
    public string From;
    public bool IsNew = true;
}

/// <summary>
/// One joypot line: a seed with its growth, a pot and three character slots, each with a gift.
/// </summary>
public class JoyLine
{
    public uint Seed, Pot, CurChar;
    public uint[] Chars = new uint[3], Gifts = new uint[3];
    public enum_JoyPotState State;
    public uint Exp;
    public DateTime LastCare, Start;

    public int FreeSlot()
    {
        return Array.IndexOf(Chars, 0u);
    }
}
