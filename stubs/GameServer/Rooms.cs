// Stand-in for the game server's two-player rooms: random rooms by difficulty and friend rooms,
// the ready and start of both players, the race between them and its end.
using System;
using System.Collections.Generic;
using System.Linq;
using GP = TALTETIA_GAME_PROTOCOL;

public class Room
{
    static int s_Count;
    public readonly int Id = ++s_Count;
    public bool Friend;
    public uint Difficulty;
    public List<Member> Users = new List<Member>();
    public uint MapCode;
    public bool Playing;
    public DateTime EndAt;

    public Member Other(Member m)
    {
        return Users.Find(u => u != m);
    }
}

public partial class GameServer
{
    void InsertRoom(Connection c, Member m, uint difficulty)
    {
        LeaveRoom(m);
        ANS_INSERT_GAMEROOM.eAnsCode code;
        Room room = null;
        if (m.Coin < DataManager.mFightCoin)
            code = ANS_INSERT_GAMEROOM.eAnsCode.FAIL_INSERT_GAMEROOM;
        else
        {
            // A random room of the same difficulty with one player waiting, else a new one.
            room = m_Rooms.Find(x => !x.Friend && !x.Playing && x.Difficulty == difficulty && x.Users.Count == 1);
            code = room != null ? ANS_INSERT_GAMEROOM.eAnsCode.SUCCESS_INSERT_GAMEROOM : ANS_INSERT_GAMEROOM.eAnsCode.CREATE_ROOM;
            if (room == null)
            {
                room = new Room();
                room.Difficulty = difficulty;
                m_Rooms.Add(room);
            }
            Join(m, room);
        }
        Ans(c, GP.PTCL_ANS_INSERT_GAMEROOM, new Body().U16(room == null ? 0 : room.Id).B((int)code));
    }

    static void Join(Member m, Room room)
    {
        room.Users.Add(m);
        m.Room = room;
        m.Ready = m.Loaded = false;
    }

    /// <summary>
    /// The one left behind is told; a race in progress is won by the one who stays.
    /// </summary>
    void LeaveRoom(Member m)
    {
        Room room = m.Room;
        if (room == null)
            return;
        Member other = room.Other(m);
        if (room.Playing)
            EndGame(room, other);
        room.Users.Remove(m);
        m.Room = null;
        if (room.Users.Count == 0)
            m_Rooms.Remove(room);
        else
        {
            room.MapCode = 0;
            other.Ready = false;
            Push(other, GP.PTCL_EVENT_LEAVE_USER, new Body().U32(m.Uid));
        }
    }

    Body UserList(Room room)
    {
        Body b = new Body().B((int)(room != null ? ANS_GAMEROOMUSER_LIST.eAnsCode.SUCCESS_GAMEROOMUSER_LIST
            : ANS_GAMEROOMUSER_LIST.eAnsCode.NOT_LOAD_GAMEROOMUSER_LIST)).B(room != null ? room.Users.Count : 0);
        for (int i = 0; i < 2; i++)
        {
            Member u = room != null && i < room.Users.Count ? room.Users[i] : new Member(0, 0, 0);
            b.Str(u.NickName, 32).U16(u.Uid).B(Level(u.Exp)).U32(u.Win).U32(u.Lose).U32(u.StraightCur).U32(u.StraightMax)
                .U32(u.RepJoy).U32(u.RepPot).U32(u.RepSeedLevel).U32(u.RepSeedState).I64(u.MemberNo).I32(u.LocalInfo)
                .B((int)(u.Ready ? GAMEROOMUSER.eStartState.START_STATE : GAMEROOMUSER.eStartState.NONE_START_STATE));
        }
        return b;
    }

    /// <summary>
    /// Ready or cancel, told to both players; once both are ready the room starts, on the map the
    /// first ready player picked. A ready in a random room needs the bet (DataManager.mFightCoin):
    /// without it, only that player is answered, and it stays not ready.
    /// </summary>
    void StartGame(Connection c, Member m, uint mapCode, int startType)
    {
        Room room = m.Room;
        bool ready = startType == (int)REQ_START_GAME.eStartType.START_TYPE;
        ANS_START_GAME.eAnsCode refused = room == null || room.Playing ? ANS_START_GAME.eAnsCode.NONE_REQ_GAMEROOM
            : !room.Friend && ready && m.Coin < DataManager.mFightCoin ? ANS_START_GAME.eAnsCode.ERROR_FIGHTING_MONEY_ERROR
            : ANS_START_GAME.eAnsCode.SUCCESS;
        if (refused != ANS_START_GAME.eAnsCode.SUCCESS)
        {
            Ans(c, GP.PTCL_ANS_START_GAME, new Body().B((int)refused).U32(0).B(startType).U32(m.Uid)
                .B((int)ANS_START_GAME.eRoomType.NONE_ROOM_START));
            return;
        }
        m.Ready = ready;
        if (m.Ready && room.MapCode == 0)
            room.MapCode = mapCode;
        bool start = room.Users.Count == 2 && room.Users.All(u => u.Ready);
        Body b = new Body().B((int)ANS_START_GAME.eAnsCode.SUCCESS).U32(room.MapCode).B(startType).U32(m.Uid)
            .B((int)(start ? ANS_START_GAME.eRoomType.ROOM_START : ANS_START_GAME.eRoomType.NONE_ROOM_START));
        Ans(c, GP.PTCL_ANS_START_GAME, b);
        Push(room.Other(m), GP.PTCL_ANS_START_GAME, b);
        if (start)
            foreach (Member u in room.Users)
                u.Ready = u.Loaded = false;
    }

    /// <summary>
    /// Each player's loading answer waits for the other; then the race starts for both, and its
    /// time runs from here (with a few seconds for the start effects).
    /// </summary>
    void LoadingEnd(Member m, uint gameTime, uint blocks)
    {
        Room room = m.Room;
        m.Loaded = true;
        m.Remain = blocks;
        if (room == null || room.Users.Count < 2)
        {
            Push(m, GP.PTCL_ANS_LOADING_END, new Body().B((int)ANS_LOADING_END.eAnsCode.ANSCODE_OPPONENT_DISCONNECT).I64(0));
            return;
        }
        if (!room.Users.All(u => u.Loaded))
            return;
        room.Playing = true;
        room.EndAt = DateTime.Now.AddSeconds(gameTime + 3);
        foreach (Member u in room.Users)
            Push(u, GP.PTCL_ANS_LOADING_END, new Body().B((int)ANS_LOADING_END.eAnsCode.SUCCESS).I64(room.Id));
    }

    static Member Leader(Room room)
    {
        List<Member> order = room.Users.OrderBy(u => u.Remain).ToList();
        return order.Count == 2 && order[0].Remain == order[1].Remain ? null : order[0];
    }

    /// <summary>
    /// Ends the race for both: the winner takes the bet (DataManager.mFightCoin) and the streak
    /// bonus of get_multi_coin_smart, the loser pays the bet; exp by get_multi_exp_smart. Friend
    /// games and draws move no coins and count no wins (as the client counts them).
    /// </summary>
    void EndGame(Room room, Member winner)
    {
        room.Playing = false;
        room.MapCode = 0;
        bool counts = !room.Friend && winner != null;
        Body end = new Body();
        foreach (Member u in room.Users)
        {
            bool win = u == winner;
            int winCoin = 0, streakCoin = 0;
            uint gain = (uint)(win ? DataManager.mWinExp : DataManager.mLostExp);
            if (counts && win)
            {
                u.Win++;
                u.StraightCur++;
                u.StraightMax = Math.Max(u.StraightMax, u.StraightCur);
                winCoin = DataManager.mFightCoin;
                MultiCoin bonus = DataManager.mMultiCoin.LastOrDefault(x => x.mContinuousWinCount <= u.StraightCur);
                streakCoin = bonus == null ? 0 : bonus.mCoin;
                MultiExp exp = DataManager.mMultiExp.LastOrDefault(x => x.mContinuousWinCount <= u.StraightCur);
                gain += exp == null ? 0 : (uint)exp.mExp;
                u.Coin = Cap(u.Coin + winCoin + streakCoin);
            }
            else if (counts)
            {
                u.Lose++;
                u.StraightCur = 0;
                u.Coin = Math.Max(0, u.Coin - DataManager.mFightCoin);
            }
            u.Exp += gain;
            end.U32(u.Uid).U32(winCoin).U32(streakCoin).U32(u.StraightCur).B(0).B(win ? 1 : 0).U32(u.Exp).U32(gain).U32(u.Remain);
        }
        end.B(room.Users.Count);
        foreach (Member u in room.Users)
        {
            Push(u, GP.PTCL_EVENT_GAME_END, end);
            foreach (Member v in room.Users)
                Push(u, GP.PTCL_EVENT_GAME_END_LEVEL, new Body().B((int)EVENT_GAME_END_LEVEL.eAnsCode.SUCCESS).U32(v.Uid)
                    .U32(Level(v.Exp)).B(0).U32(0));
        }
    }
}
