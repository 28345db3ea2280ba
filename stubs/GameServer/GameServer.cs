// Stand-in for the game's routing server and game server on 127.0.0.1. It answers each request the
// client sends with the one packet that the client's ANS class reads, computed from the request and
// from the member state it keeps in memory; it pushes keep-alive and the events meant for a member,
// and pairs two clients in a room for the two-player race. The rules and tables are the game's own
// (DataManager); it is not a rebuilt game server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Messenger;
using GP = TALTETIA_GAME_PROTOCOL;

public partial class GameServer
{
    const ushort ChannelId = 1;
    // The client's clamp on coin and cash and its top level (GlobalMyInfo).
    const int MaxMoney = 999999;
    const int MaxLevel = 68;
    const int FirstFreeItem = Constants.EquipItem_Start_Code;
    // Seed codes are this plus their line (MySeed.Init).
    const int FirstSeed = 60000000;
    // The dart screen's limits and the codes on its wheel (G5_OneLobbyDart).
    const int MaxDart = 5, DartCash = 1;
    static readonly uint[] DartPrizes = { 40000000, 40000001, 40000002, 40000014, 40000016, 40000018, 40000019 };
    // The client's answers whose codes are private enums, and which it does not read, get this.
    const byte Ok = 0;

    public int RoutPort = 10001, GamePort = 10002;
    public string CheckUrl, NoticeUrl;
    public uint PtclVersion = (uint)GP.GAME_PROTOCOL_VERSION;

    readonly object m_Gate = new object();
    readonly Dictionary<long, Member> m_Members = new Dictionary<long, Member>();
    readonly List<Connection> m_Conns = new List<Connection>();
    readonly List<Room> m_Rooms = new List<Room>();
    readonly System.Random m_Random = new System.Random();

    public void Start()
    {
        DataManager.Init();
        RoutPort = Listen(RoutPort, true);
        GamePort = Listen(GamePort, false);
        Run(Tick);
        Console.WriteLine("routing server on 127.0.0.1:{0}, game server on 127.0.0.1:{1}", RoutPort, GamePort);
    }

    /// <summary>
    /// Listens on 127.0.0.1 (port 0 takes a free one) and gives back the port.
    /// </summary>
    int Listen(int port, bool isRout)
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        Run(delegate
        {
            while (true)
            {
                TcpClient client;
                try { client = l.AcceptTcpClient(); }
                catch (Exception) { return; }
                Connection c = new Connection(client, isRout);
                Run(delegate { Serve(c); });
            }
        });
        return ((IPEndPoint)l.LocalEndpoint).Port;
    }

    static void Run(ThreadStart f)
    {
        Thread t = new Thread(f);
        t.IsBackground = true;
        t.Start();
    }

    void Serve(Connection c)
    {
        lock (m_Gate)
            m_Conns.Add(c);
        ushort ptcl;
        byte[] body;
        while ((body = c.Read(out ptcl)) != null)
        {
            lock (m_Gate)
            {
                try
                {
                    BinaryReader r = new BinaryReader(new MemoryStream(body));
                    if (c.IsRout)
                        Rout(c, ptcl, r);
                    else
                        Game(c, ptcl, r, body.Length);
                }
                catch (Exception e)
                {
                    Console.WriteLine("  {0} not answered: {1}", ptcl, e.Message);
                }
            }
        }
        lock (m_Gate)
        {
            m_Conns.Remove(c);
            if (c.Member != null && c.Member.Conn == c)
            {
                LeaveRoom(c.Member);
                c.Member.Conn = null;
            }
        }
        c.Close();
    }

    /// <summary>
    /// Once a second: ends the races whose time is up; every ten seconds: the keep-alive push, which
    /// the client echoes (G5_NetMgr, PTCL_KEEP_ALIVE_CLIENT).
    /// </summary>
    void Tick()
    {
        for (int n = 1; ; n++)
        {
            Thread.Sleep(1000);
            lock (m_Gate)
            {
                foreach (Room room in m_Rooms.ToArray())
                    if (room.Playing && DateTime.Now >= room.EndAt)
                        EndGame(room, Leader(room));
                if (n % 10 == 0)
                    foreach (Connection c in m_Conns)
                        if (c.Member != null)
                            Push(c.Member, GP.PTCL_KEEP_ALIVE_CLIENT, new Body().I64(DateTime.Now.Ticks));
            }
        }
    }

    static void Ans(Connection c, GP ptcl, Body b)
    {
        c.Send((ushort)ptcl, b);
    }

    static void Push(Member m, GP ptcl, Body b)
    {
        if (m != null && m.Conn != null)
            m.Conn.Send((ushort)ptcl, b);
    }

    void Rout(Connection c, ushort ptcl, BinaryReader r)
    {
        switch ((TALTETIA_ROUTING_PROTOCOL)ptcl)
        {
        case TALTETIA_ROUTING_PROTOCOL.PTCL_REQ_ROUTING_CONNECTION:
            ANS_ROUTING_CONNECTION.Connection code = r.ReadUInt16() == (int)TALTETIA_ROUTING_PROTOCOL.ROUTING_PROTOCOL_VERSION
                ? ANS_ROUTING_CONNECTION.Connection.SUCCESS_CONNECTION : ANS_ROUTING_CONNECTION.Connection.FAIL_CONNECTION;
            c.Send((ushort)TALTETIA_ROUTING_PROTOCOL.PTCL_ANS_ROUTING_CONNECTION, new Body().B((int)code));
            break;
        case TALTETIA_ROUTING_PROTOCOL.PTCL_REQ_ENTRANCE_INFO:
            // One channel, this server; the answer always holds 20 entries.
            Body b = new Body().B(r.ReadByte()).B(1).B(1);
            b.U16(0).U16(ChannelId).U16(m_Conns.Count(x => x.Member != null)).Str("127.0.0.1", NetDefine.IP_LEN).U16(GamePort);
            for (int i = 1; i < 20; i++)
                b.U16(0).U16(0).U16(0).Str(null, NetDefine.IP_LEN).U16(0);
            c.Send((ushort)TALTETIA_ROUTING_PROTOCOL.PTCL_ANS_ENTRANCE_INFO, b);
            break;
        }
        // The routing exit has no answer: the client closes the connection right after it.
    }

    void Game(Connection c, ushort ptcl, BinaryReader r, int size)
    {
        if (ptcl == (ushort)GP.PTCL_REQ_GAME_CONNECTION)
        {
            Connect(c, r);
            return;
        }
        Member m = c.Member;
        if (m == null)
            return;
        switch ((GP)ptcl)
        {
        case GP.PTCL_REQ_OTHER_GAME_URL_INFO:
            Ans(c, GP.PTCL_ANS_OTHER_GAME_URL_INFO, new Body().Str(GlobalMyInfo.Url_JungleBellPage, 104));
            break;
        case GP.PTCL_REQ_MY_INFO:
            Ans(c, GP.PTCL_ANS_MY_INFO, new Body().B((int)ANS_MY_INFO.eAnsCode.MY_INFO_SUCCESS).I32(m.LocalInfo).U32(m.Exp)
                .U32(m.Win).U32(m.Lose).U32(m.DungeonMax).I32(m.Guide).Str(m.PrincessName, 32).B(m.Recommended ? 1 : 0));
            break;
        case GP.PTCL_REQ_STRAIGHT_WIN_INFO:
            Ans(c, GP.PTCL_ANS_STRAIGHT_WIN_INFO, new Body().B((int)ANS_STRAIGHT_WIN_INFO.eAnsCode.MAX_STRAIGHT_WIN_SUCCESS)
                .U32(m.StraightMax).U32(m.StraightCur));
            break;
        case GP.PTCL_REQ_SET_LOCAL_UPDATE:
            {
                int local = r.ReadInt32();
                ANS_SET_LOCAL_UPDATE.eAnsCode code = local == m.LocalInfo ? ANS_SET_LOCAL_UPDATE.eAnsCode.SET_LOCAL_SAME_LOCAL
                    : ANS_SET_LOCAL_UPDATE.eAnsCode.SET_LOCAL_UPDATE_SUCCESS;
                m.LocalInfo = local;
                Ans(c, GP.PTCL_ANS_SET_LOCAL_UPDATE, new Body().B((int)code).I32(local));
                break;
            }
        case GP.PTCL_REQ_REENTRY_GAMEROOM:
            Ans(c, GP.PTCL_ANS_REENTRY_GAMEROOM, new Body().B((int)(m.Room != null && m.Room.Playing
                ? ANS_REENTRY_GAMEROOM.eAnsCode.REENTRY_GAMEROOM_SUCESS : ANS_REENTRY_GAMEROOM.eAnsCode.REENTRY_GAMEROOM_FAIL)));
            if (m.Room != null && m.Room.Playing)
                Push(m.Room.Other(m), GP.PTCL_EVENT_REENTRY_GAME_DATA, new Body());
            break;
        case GP.PTCL_REQ_INSERT_GAMEROOM:
            InsertRoom(c, m, r.ReadUInt32());
            break;
        case GP.PTCL_REQ_INSERT_FRIEND_GAMEROOM:
            {
                uint id = r.ReadUInt32();
                Room room = m_Rooms.Find(x => x.Id == id && x.Friend && x.Users.Count == 1 && !x.Users.Contains(m));
                if (room != null)
                    Join(m, room);
                Ans(c, GP.PTCL_ANS_INSERT_FRIEND_GAMEROOM, new Body().B((int)(room != null
                    ? ANS_INSERT_FRIEND_GAMEROOM.eAnsCode.INSERT_FRIEND_GAMEROOM_SUCCESS : ANS_INSERT_FRIEND_GAMEROOM.eAnsCode.INSERT_FRIEND_GAMEROOM_FAIL))
                    .U32(room != null ? room.Difficulty : 0));
                break;
            }
        case GP.PTCL_REQ_MAKE_FRIEND_ROOM:
            {
                Room room = new Room();
                room.Friend = true;
                room.Difficulty = r.ReadUInt32();
                m_Rooms.Add(room);
                Join(m, room);
                Ans(c, GP.PTCL_ANS_MAKE_FRIEND_ROOM, new Body().B((int)ANS_MAKE_FRIEND_ROOM.eAnsCode.MAKE_FRIEND_ROOM_SUCCESS));
                break;
            }
        case GP.PTCL_REQ_LEAVE_GAMEROOM:
            Ans(c, GP.PTCL_ANS_LEAVE_GAMEROOM, new Body().B((int)ANS_LEAVE_GAMEROOM.eAnsCode.SUCCESS_LEAVE_GAMEROOM).U16(m.Uid));
            LeaveRoom(m);
            break;
        case GP.PTCL_REQ_GAMEROOMUSER_LIST:
            // The list goes to both players, so the one waiting in the room learns of the other.
            Ans(c, GP.PTCL_ANS_GAMEROOMUSER_LIST, UserList(m.Room));
            if (m.Room != null)
                Push(m.Room.Other(m), GP.PTCL_ANS_GAMEROOMUSER_LIST, UserList(m.Room));
            break;
        case GP.PTCL_REQ_GAMEROOM_STATE_INFO:
            {
                Body b = new Body();
                for (int i = 0; i < 2; i++)
                {
                    Member u = m.Room != null && i < m.Room.Users.Count ? m.Room.Users[i] : null;
                    b.U32(u != null ? u.Uid : 0).U32(u != null ? u.Remain : 0);
                }
                Ans(c, GP.PTCL_ANS_GAMEROOM_STATE_INFO, b.B((int)(m.Room != null && m.Room.Playing
                    ? ANS_GAMEROOM_STATE_INFO.eState.ING_STATE : ANS_GAMEROOM_STATE_INFO.eState.END_STATE)));
                break;
            }
        case GP.PTCL_REQ_START_GAME:
            StartGame(c, m, r.ReadUInt32(), r.ReadByte());
            break;
        case GP.PTCL_REQ_LOADING_END:
            LoadingEnd(m, r.ReadUInt32(), r.ReadUInt32());
            break;
        case GP.PTCL_REQ_GAME_INFO:
            {
                byte[] map = r.ReadBytes(80);
                m.Remain = (uint)map.Count(x => x == 1);
                // Both players get the board; the sender's own copy is skipped by its Uid.
                Body b = new Body().B((int)ANS_GAME_INFO.eAnsCode.SUCCESS).Bytes(map).U32(m.Uid);
                Ans(c, GP.PTCL_ANS_GAME_INFO, b);
                if (m.Room != null && m.Room.Playing)
                {
                    Push(m.Room.Other(m), GP.PTCL_ANS_GAME_INFO, b);
                    if (m.Remain == 0)
                        EndGame(m.Room, m);
                }
                break;
            }
        case GP.PTCL_REQ_CONTINUE_GAME_INFO:
            {
                uint use = r.ReadUInt32();
                bool paid = m.Cash >= use;
                if (paid)
                    m.Cash -= (int)use;
                Ans(c, GP.PTCL_ANS_CONTINUE_GAME_INFO, new Body().B((int)(paid ? ANS_CONTINUE_GAME_INFO.eAnsCode.ANS_CONTINUE_SUCCESS
                    : ANS_CONTINUE_GAME_INFO.eAnsCode.ANS_CONTINUE_FAIL)).U32(m.Cash));
                break;
            }
        case GP.PTCL_REQ_ADVENTURE_MAP_INFO:
            {
                int stage = r.ReadByte();
                Dictionary<uint, int> maps = stage < m.Maps.Length ? m.Maps[stage] : new Dictionary<uint, int>();
                Body b = new Body().B((int)(stage < m.Maps.Length ? ANS_ADVENTURE_MAP_INFO.eAnsCode.SUCCESS
                    : ANS_ADVENTURE_MAP_INFO.eAnsCode.INDEX_ERROR)).B(maps.Count).B(stage);
                foreach (KeyValuePair<uint, int> map in maps)
                    b.U32(map.Key).I32(map.Value);
                for (int i = maps.Count; i < 40; i++)
                    b.U32(0).I32(0);
                Ans(c, GP.PTCL_ANS_ADVENTURE_MAP_INFO, b);
                break;
            }
        case GP.PTCL_REQ_SET_ADVENTURE_MAP_INFO:
            {
                // StageIndex, then a fixed array of {Code, Rank}, then Count.
                int stage = r.ReadByte();
                int slots = (size - 2) / 8;
                uint[] codes = new uint[slots];
                int[] ranks = new int[slots];
                for (int i = 0; i < slots; i++)
                {
                    codes[i] = r.ReadUInt32();
                    ranks[i] = r.ReadInt32();
                }
                int count = r.ReadByte();
                bool ok = stage < m.Maps.Length;
                for (int i = 0; ok && i < count && i < slots; i++)
                {
                    int old;
                    if (!m.Maps[stage].TryGetValue(codes[i], out old) || old < ranks[i])
                        m.Maps[stage][codes[i]] = ranks[i];
                }
                Ans(c, GP.PTCL_ANS_SET_ADVENTURE_MAP_INFO, new Body().B((int)(ok ? ANS_SET_ADVENTURE_MAP_INFO.eAnsCode.SUCCESS
                    : ANS_SET_ADVENTURE_MAP_INFO.eAnsCode.INDEX_ERROR)));
                break;
            }
        case GP.PTCL_REQ_EMBLEM_INFO:
            {
                int page = r.ReadByte();
                Body b = new Body().B((int)(page < 4 ? ANS_EMBLEM_INFO.eAnsCode.EMBLEM_SUCCESS : ANS_EMBLEM_INFO.eAnsCode.EMBLEM_PAGE_ERROR));
                for (int i = page * 8; i < page * 8 + 8; i++)
                {
                    uint value;
                    m.Emblems.TryGetValue(i, out value);
                    b.B(i).U32(value);
                }
                Ans(c, GP.PTCL_ANS_EMBLEM_INFO, b);
                break;
            }
        case GP.PTCL_REQ_SET_EMBLEM_INFO:
            {
                // A fixed array of {EmblemIndex, Value, Obtain_Place, Sequence_Number, Step_Up},
                // then Count and TotalEmblemCount.
                int slots = (size - 5) / 15;
                int[] index = new int[slots];
                uint[] value = new uint[slots];
                for (int i = 0; i < slots; i++)
                {
                    index[i] = r.ReadByte();
                    value[i] = r.ReadUInt32();
                    r.ReadBytes(10);
                }
                int count = r.ReadByte();
                for (int i = 0; i < count && i < slots; i++)
                    m.Emblems[index[i]] = value[i];
                Ans(c, GP.PTCL_ANS_SET_EMBLEM_INFO, new Body().B((int)ANS_SET_EMBLEM_INFO.CODE.EMBLEM_UPDATE_SUCCESS));
                break;
            }
        case GP.PTCL_REQ_JUNGLE_COIN_INFO:
            Ans(c, GP.PTCL_ANS_JUNGLE_COIN_INFO, new Body().B((int)ANS_JUNGLE_COIN_INFO.eAnsCode.Success).U32(m.Coin));
            break;
        case GP.PTCL_REQ_JUNGLE_CASH_INFO:
            Ans(c, GP.PTCL_ANS_JUNGLE_CASH_INFO, new Body().B((int)ANS_JUNGLE_CASH_INFO.eAnsCode.Success).U32(m.Cash));
            break;
        case GP.PTCL_REQ_ADD_JUNGLE_COIN_UPDATE:
            {
                uint add = r.ReadUInt32();
                m.Coin = Cap(m.Coin + add);
                Ans(c, GP.PTCL_ANS_ADD_JUNGLE_COIN_UPDATE, new Body().B((int)(add > 0 ? ANS_ADD_JUNGLE_COIN_UPDATE.eAnsCode.SUCESS_ADD_JUNGLE_COIN
                    : ANS_ADD_JUNGLE_COIN_UPDATE.eAnsCode.ADD_ZERO_JUNGLE_COIN)).U32(m.Coin));
                break;
            }
        case GP.PTCL_REQ_LEVEL_INFO:
            Ans(c, GP.PTCL_ANS_LEVEL_INFO, new Body().B((int)ANS_LEVEL_INFO.eAnsCode.SUCESS_LEVEL_INFO).B((int)ANS_LEVEL_INFO.eRankType.ABSOLUTE_GADE)
                .U32(0).U32(Level(m.Exp)));
            break;
        case GP.PTCL_REQ_SET_UPDATE_LEVEL_INFO:
            {
                int before = Level(m.Exp);
                m.Exp += r.ReadUInt32();
                // Each level reached below 58 brings one cash, as the client counts it (GlobalMyInfo.CalcExpCoin).
                m.Cash += Math.Max(0, Math.Min(Level(m.Exp), 57) - before);
                Ans(c, GP.PTCL_ANS_SET_UPDATE_LEVEL_INFO, new Body().B((int)ANS_SET_UPDATE_LEVEL_INFO.eAnsCode.SUCESS_LEVEL_UPDATE)
                    .B((int)ANS_SET_UPDATE_LEVEL_INFO.eRankType.ABSOLUTE_GADE).U32(0).U32(Level(m.Exp)).U32(m.Exp));
                break;
            }
        case GP.PTCL_REQ_USER_JOYPOT_CARE_END_DATE_INFO:
            Ans(c, GP.PTCL_ANS_USER_JOYPOT_CARE_END_DATE_INFO, new Body()
                .B((int)ANS_USER_JOYPOT_CARE_END_DATE_INFO.eAnsCode.USER_JOYPOT_CARE_END_DATE_INFO_SUCESS).I64(m.CareEndDate));
            break;
        case GP.PTCL_REQ_SET_USER_JOYPOT_CARE_END_DATE_INFO:
            m.CareEndDate = r.ReadInt64();
            Ans(c, GP.PTCL_ANS_SET_USER_JOYPOT_CARE_END_DATE_INFO, new Body().B(Ok));
            break;
        case GP.PTCL_REQ_JOYPOT_INFO:
            {
                int page = r.ReadInt32();
                Body b = new Body().B((int)ANS_JOYPOT_INFO.eAnsCode.INQUIRY_SUCCESS).I32(page);
                for (int i = 0; i < 9; i++)
                {
                    int index = page * 9 + i;
                    JoyLine l = index < m.Lines.Length ? m.Lines[index] : new JoyLine();
                    b.B(page).B(i).U32(l.Seed).U32(l.Pot).U32(l.Chars[0]).U32(l.Chars[1]).U32(l.Chars[2]).I32((int)l.State)
                        .I64(Time(l.LastCare)).I64(0).U32(l.CurChar).I32(SeedLevel(l)).U32(l.Exp).I64(0)
                        .U32(l.Gifts[0]).U32(l.Gifts[1]).U32(l.Gifts[2]).I64(Time(l.Start));
                }
                Ans(c, GP.PTCL_ANS_JOYPOT_INFO, b);
                break;
            }
        case GP.PTCL_REQ_UPDATE_JOYPOT_STATE:
            JoyState(c, m, Line(m, r.ReadInt32(), r.ReadByte()), (enum_JoyPotState)r.ReadInt32(), r.ReadInt64());
            break;
        case GP.PTCL_REQ_UPDATE_JOYPOT_EXP:
            {
                JoyLine l = Line(m, r.ReadInt32(), r.ReadByte());
                r.ReadBytes(2);
                // The client counts the growth over time and reports it (MySeed.Update).
                if (l != null && l.Seed != 0)
                    l.Exp = r.ReadByte();
                Ans(c, GP.PTCL_ANS_UPDATE_JOYPOT_EXP, new Body().B(Ok));
                break;
            }
        case GP.PTCL_REQ_DEL_JOYPOT_GIFTCODE:
            {
                JoyLine l = Line(m, r.ReadInt32(), r.ReadByte());
                r.ReadUInt32();
                int slot = l == null ? -1 : Array.IndexOf(l.Chars, r.ReadUInt32());
                if (slot >= 0)
                    l.Gifts[slot] = 0;
                Ans(c, GP.PTCL_ANS_DEL_JOYPOT_GIFTCODE, new Body());
                break;
            }
        case GP.PTCL_REQ_UPDATE_JOYPOT_CREATE_CHAR:
            Ans(c, GP.PTCL_ANS_UPDATE_JOYPOT_CREATE_CHAR, new Body().B((int)CreateChar(m, Line(m, r.ReadInt32(), r.ReadByte()))));
            break;
        case GP.PTCL_REQ_BUY_JOYPOT_SEED:
            Ans(c, GP.PTCL_ANS_BUY_JOYPOT_SEED, new Body().B((int)BuySeed(m, r.ReadUInt32())));
            break;
        case GP.PTCL_REQ_BUY_JOYPOT_POT:
            {
                JoyLine l = Line(m, r.ReadByte(), r.ReadByte());
                int code = r.ReadInt32();
                ANS_BUY_JOYPOT_POT.Ret ret = ANS_BUY_JOYPOT_POT.Ret.BUY_JOYPOT_POT_SUCCESS;
                if (l == null)
                    ret = ANS_BUY_JOYPOT_POT.Ret.BUY_JOYPOT_POT_PAGE_INDEX_ERROR;
                else if (!DataManager.HasPotData(code))
                    ret = ANS_BUY_JOYPOT_POT.Ret.BUY_JOYPOT_POT_NOT_FIND;
                else if (!Pay(m, DataManager.GetPotData(code).mCoin, DataManager.GetPotData(code).mCash))
                    ret = ANS_BUY_JOYPOT_POT.Ret.BUY_JOYPOT_POT_SHORTAGE_MONEY;
                else
                    l.Pot = (uint)code;
                Ans(c, GP.PTCL_ANS_BUY_JOYPOT_POT, new Body().B((int)ret));
                break;
            }
        case GP.PTCL_REQ_DEL_JOYPOT_SEED:
            {
                JoyLine l = Line(m, r.ReadByte(), r.ReadByte());
                bool had = l != null && l.Seed != 0;
                if (had)
                    l.Seed = 0;
                Ans(c, GP.PTCL_ANS_DEL_JOYPOT_SEED, new Body().B((int)(had ? ANS_DEL_JOYPOT_SEED.Ret.DEL_JOYPOT_SEED_SUCCESS
                    : ANS_DEL_JOYPOT_SEED.Ret.DEL_JOYPOT_SEED_SEED_ERROR)));
                break;
            }
        case GP.PTCL_REQ_DEL_CHARACTER:
            {
                JoyLine l = Line(m, r.ReadByte(), r.ReadByte());
                int slot = l == null ? -1 : Array.IndexOf(l.Chars, r.ReadUInt32());
                if (slot >= 0)
                {
                    // The characters stay packed from slot 0, as the client rearranges them.
                    List<uint> chars = l.Chars.ToList(), gifts = l.Gifts.ToList();
                    chars.RemoveAt(slot);
                    gifts.RemoveAt(slot);
                    l.Chars = chars.Concat(new uint[] { 0 }).ToArray();
                    l.Gifts = gifts.Concat(new uint[] { 0 }).ToArray();
                }
                Ans(c, GP.PTCL_ANS_DEL_CHARACTER, new Body().B((int)(slot >= 0 ? ANS_DEL_CHARACTER.Ret.DEL_CHARACTER_SUCCESS
                    : ANS_DEL_CHARACTER.Ret.DEL_CHARACTER_NOT_FIND)));
                break;
            }
        case GP.PTCL_REQ_BUY_JOYPOT_SPECIAL_ITEM:
            {
                JoyLine l = Line(m, r.ReadByte(), r.ReadByte());
                int code = r.ReadInt32();
                uint charCode = r.ReadUInt32();
                uint changed;
                Ans(c, GP.PTCL_ANS_BUY_JOYPOT_SPECIAL_ITEM, new Body().B((int)SpecialItem(m, l, code, charCode, out changed)).U32(changed));
                break;
            }
        case GP.PTCL_REQ_DART_INFO:
            // A free dart comes an hour after the last throw, when none is left.
            if (m.Darts == 0 && DateTime.Now - m.LastThrow >= TimeSpan.FromHours(1))
                m.Darts = 1;
            Ans(c, GP.PTCL_ANS_DART_INFO, new Body().B((int)ANS_DART_INFO.eAnsCode.DART_INFO_SUCESS).B(m.Darts).B(0)
                .I64(Seconds(DateTime.Now)).I64(Seconds(m.LastThrow)));
            break;
        case GP.PTCL_REQ_DART_THROW_INFO:
            {
                uint prize = 0;
                ANS_DART_THROW_INFO.eAnsCode code = ANS_DART_THROW_INFO.eAnsCode.DART_THROW_NOT_DART_ERROR;
                if (m.Darts > 0)
                {
                    m.Darts--;
                    m.LastThrow = DateTime.Now;
                    prize = DartPrizes[m_Random.Next(DartPrizes.Length)];
                    ApplyItem(m, prize);
                    code = ANS_DART_THROW_INFO.eAnsCode.DART_THROW_SUCCESS;
                }
                Ans(c, GP.PTCL_ANS_DART_THROW_INFO, new Body().B((int)code).B(m.Darts).B(0).U32(prize)
                    .I64(Seconds(DateTime.Now)).I64(Seconds(m.LastThrow)));
                break;
            }
        case GP.PTCL_REQ_BUY_DART:
            {
                int count = r.ReadByte();
                ANS_BUY_DART.eAnsCode code = ANS_BUY_DART.eAnsCode.BUY_DART_SUCCESS;
                if (m.Darts + count > MaxDart)
                    code = ANS_BUY_DART.eAnsCode.BUY_DART_FAIL;
                else if (!Pay(m, 0, count * DartCash))
                    code = ANS_BUY_DART.eAnsCode.BUY_DART_MONEY_ERROR;
                else
                    m.Darts += count;
                Ans(c, GP.PTCL_ANS_BUY_DART, new Body().B((int)code).B(m.Darts).U32(m.Cash));
                break;
            }
        case GP.PTCL_REQ_HAVE_ITEM:
            {
                Body b = new Body().B((int)ANS_HAVE_ITEM.eAnsCode.HAVE_ITEM_SUCCESS);
                for (int i = 0; i < m.FreeItems.Length; i++)
                    b.U32(FirstFreeItem + i).U32(m.FreeItems[i]);
                Ans(c, GP.PTCL_ANS_HAVE_ITEM, b);
                break;
            }
        case GP.PTCL_REQ_USE_ITEM:
            {
                // Each item takes a free copy when one is held, else it is paid (WishList.Refresh).
                uint[] items = { r.ReadUInt32(), r.ReadUInt32(), r.ReadUInt32() };
                int coin = 0, cash = 0;
                uint[] free = (uint[])m.FreeItems.Clone();
                foreach (uint item in items.Take(r.ReadByte()))
                {
                    int i = (int)item - FirstFreeItem;
                    if (i >= 0 && i < free.Length && free[i] > 0)
                        free[i]--;
                    else
                    {
                        coin += DataManager.GetItemData((int)item).mCoin;
                        cash += DataManager.GetItemData((int)item).mCash;
                    }
                }
                bool paid = Pay(m, coin, cash);
                if (paid)
                    m.FreeItems = free;
                Ans(c, GP.PTCL_ANS_USE_ITEM, new Body().B((int)(paid ? ANS_USE_ITEM.eAnsCode.USE_ITEM_SUCCESS : ANS_USE_ITEM.eAnsCode.USE_ITEM_MONEY_ERROR)));
                break;
            }
        case GP.PTCL_REQ_BUY_JUNGLE_COIN_GIFTCARD_ITEM:
        case GP.PTCL_REQ_BUY_JUNGLE_CASH_GIFTCARD_ITEM:
            {
                // Reported after the store has taken the payment; the card's value is added. The
                // coin and cash answers share their layout and codes.
                bool coin = ptcl == (ushort)GP.PTCL_REQ_BUY_JUNGLE_COIN_GIFTCARD_ITEM;
                int code = r.ReadInt32();
                ItemData item = DataManager.GetItemData(code);
                bool card = item.mCode == code && item.mType == (coin ? ItemData.Type.CoinGiftCard : ItemData.Type.CashGiftCard);
                if (card)
                    ApplyItem(m, (uint)code);
                Ans(c, coin ? GP.PTCL_ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM : GP.PTCL_ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM, new Body()
                    .B((int)(card ? ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM.eAnsCode.BUY_JUNGLE_COIN_GIFTCARD_SUCCESS : ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM.eAnsCode.INVALID_TICKET))
                    .U32(card ? item.mValue : 0).U32(code));
                break;
            }
        case GP.PTCL_REQ_REPRESENTATIVE_JOYPOT:
            r.ReadByte();
            m.RepJoy = r.ReadUInt32();
            m.RepPot = r.ReadUInt32();
            m.RepSeedLevel = r.ReadUInt32();
            m.RepSeedState = r.ReadUInt32();
            Ans(c, GP.PTCL_ANS_REPRESENTATIVE_JOYPOT, new Body().B((int)ANS_REPRESENTATIVE_JOYPOT.eAnsCode.REPRESENTATIVE_JOYPOT_SUCCESS));
            break;
        case GP.PTCL_REQ_SELECT_JOYPOT_INDEX:
            {
                JoyLine l = Line(m, r.ReadByte(), r.ReadByte());
                if (l != null)
                    l.CurChar = r.ReadUInt32();
                Ans(c, GP.PTCL_ANS_SELECT_JOYPOT_INDEX, new Body().B(Ok));
                break;
            }
        case GP.PTCL_REQ_SERVERTIME_INFO:
            Ans(c, GP.PTCL_ANS_SERVERTIME_INFO, new Body().I64(Time(DateTime.Now)));
            break;
        case GP.PTCL_REQ_REPRESENTATIVE_JOYPOT_INFO:
            Ans(c, GP.PTCL_ANS_REPRESENTATIVE_JOYPOT_INFO, new Body().U32(m.RepJoy).U32(m.RepPot));
            break;
        case GP.PTCL_REQ_GIFT_INFO:
            {
                List<Gift> page = m.Gifts.Skip((int)r.ReadUInt32() * 8).Take(8).ToList();
                Body b = new Body().B((int)ANS_GIFT_INFO.eAnsCode.GIFT_INFO_SUCCESS).U32(page.Count);
                for (int i = 0; i < 8; i++)
                {
                    Gift g = i < page.Count ? page[i] : new Gift();
                    b.U32(g.Uid).U32(g.Code).Str(g.From, 32).B(g.IsNew && g.Code != 0 ? 1 : 0);
                    g.IsNew = false;
                }
                Ans(c, GP.PTCL_ANS_GIFT_INFO, b);
                break;
            }
        case GP.PTCL_REQ_USE_GIFT:
            {
                uint uid = r.ReadUInt32();
                Gift g = m.Gifts.Find(x => x.Uid == uid);
                bool used = g != null && UseGift(m, g.Code);
                if (used)
                    m.Gifts.Remove(g);
                Ans(c, GP.PTCL_ANS_USE_GIFT, new Body().B((int)(used ? ANS_USE_GIFT.eAnsCode.USE_GIFT_SUCCESS : ANS_USE_GIFT.eAnsCode.USE_GIFT_FAIL)));
                break;
            }
        case GP.PTCL_REQ_DEL_GIFT:
            {
                uint uid = r.ReadUInt32();
                m.Gifts.RemoveAll(x => x.Uid == uid);
                Ans(c, GP.PTCL_ANS_DEL_GIFT, new Body().B(Ok));
                break;
            }
        case GP.PTCL_REQ_MY_SEND_JOYPOT_GIFT:
            {
                // A character's gift goes to the member's own gift box.
                JoyLine l = Line(m, r.ReadByte(), r.ReadByte());
                int slot = l == null ? -1 : Array.IndexOf(l.Chars, r.ReadUInt32());
                if (slot >= 0 && l.Gifts[slot] != 0)
                {
                    m.AddGift(l.Gifts[slot], m.NickName);
                    l.Gifts[slot] = 0;
                }
                Ans(c, GP.PTCL_ANS_MY_SEND_JOYPOT_GIFT, new Body());
                break;
            }
        case GP.PTCL_REQ_DUNGEON_MAX_POINT_INFO:
            Ans(c, GP.PTCL_ANS_DUNGEON_MAX_POINT_INFO, new Body().B((int)ANS_DUNGEON_MAX_POINT_INFO.eAnsCode.DUNGEON_MAX_POINT_INFO_SUCCESS)
                .I32((int)m.DungeonMax));
            break;
        case GP.PTCL_REQ_UPDATE_DUNGEON_MAX_POINT:
            {
                uint point = r.ReadUInt32();
                bool higher = point > m.DungeonMax;
                if (higher)
                    m.DungeonMax = point;
                Ans(c, GP.PTCL_ANS_UPDATE_DUNGEON_MAX_POINT, new Body().B((int)(higher ? ANS_UPDATE_DUNGEON_MAX_POINT.eAnsCode.UPDATE_DUNGEON_MAX_POINT_SUCCESS
                    : ANS_UPDATE_DUNGEON_MAX_POINT.eAnsCode.UPDATE_DUNGEON_MAX_POINT_NOT_UPDATE)).B(r.ReadByte()));
                break;
            }
        case GP.PTCL_REQ_GIVE_GUIDE_ITEM:
            {
                // The guide's item (guide_popup_smart), one more free copy.
                GuideData guide = DataManager.GetGuide(r.ReadByte());
                int i = guide == null ? -1 : guide.Get_Item_No - FirstFreeItem;
                bool given = i >= 0 && i < m.FreeItems.Length;
                if (given)
                    m.FreeItems[i]++;
                Ans(c, GP.PTCL_ANS_GIVE_GUIDE_ITEM, new Body().B((int)(given ? ANS_GIVE_GUIDE_ITEM.enumAnsType.GIVE_GUIDE_ITEM_SUCC
                    : ANS_GIVE_GUIDE_ITEM.enumAnsType.GIVE_GUIDE_ITEM_FAIL))
                    .I32(given ? guide.Get_Item_No : 0).I32(given ? (int)m.FreeItems[i] : 0));
                break;
            }
        case GP.PTCL_REQ_UPDATE_RECOMMAND:
            m.Recommended = r.ReadByte() == 1;
            Ans(c, GP.PTCL_ANS_UPDATE_RECOMMAND, new Body().B((int)ANS_UPDATE_RECOMMAND.eAnsCode.RECOMMAND_UPDATE_SUCESS).U32(m.Coin));
            break;
        case GP.PTCL_REQ_UPDATE_PRINCESSNAME:
            {
                string name = Body.ReadStr(r, 32);
                if (name.Length > 0)
                    m.PrincessName = name;
                Ans(c, GP.PTCL_ANS_UPDATE_PRINCESSNAME, new Body().B((int)(name.Length > 0 ? ANS_UPDATE_PRINCESSNAME.eAnsCode.PRINCESSNAME_UPDATE_SUCESS
                    : ANS_UPDATE_PRINCESSNAME.eAnsCode.PRINCESSNAME_UPDATE_FAIL)));
                break;
            }
        case GP.PTCL_REQ_LAST_LOGIN_DATE:
            Ans(c, GP.PTCL_ANS_LAST_LOGIN_DATE, new Body().B((int)ANS_LAST_LOGIN_DATE.eAnsCode.LAST_LOGIN_DATE_SUCESS).I64(Time(m.LastLogin)));
            break;
        case GP.PTCL_REQ_EXIST_GIFTBOX_NEW:
            Ans(c, GP.PTCL_ANS_EXIST_GIFTBOX_NEW, new Body().B((int)(m.Gifts.Any(g => g.IsNew)
                ? ANS_EXIST_GIFTBOX_NEW.eAnsCode.EXIST_GIFTBOX_NEW : ANS_EXIST_GIFTBOX_NEW.eAnsCode.NOT_EXIST_GIFTBOX_NEW)));
            break;
        case GP.PTCL_REQ_EXIST_GAMEDB_BY_MEBER_NUMBER:
            {
                Body b = new Body().B((int)ANS_EXIST_GAMEDB_BY_MEBER_NUMBER.eAnsCode.SUCESS_EXIST_GAMEDB_BY_MEBER_NUMBER);
                for (int i = 0; i < 100; i++)
                {
                    long no = r.ReadInt64();
                    b.B(no != 0 && m_Members.ContainsKey(no) ? 1 : 0);
                }
                Ans(c, GP.PTCL_ANS_EXIST_GAMEDB_BY_MEBER_NUMBER, b);
                break;
            }
        case GP.PTCL_EVENT_INVITE_FRIEND:
            {
                // Passed on to the invited member, with the host's room and this channel filled in.
                string host = Body.ReadStr(r, 32);
                long hostNo = r.ReadInt64();
                string guest = Body.ReadStr(r, 32);
                long guestNo = r.ReadInt64();
                Member to;
                if (m.Room != null && m_Members.TryGetValue(guestNo, out to))
                    Push(to, GP.PTCL_EVENT_INVITE_FRIEND, new Body().Str(host, 32).I64(hostNo).Str(guest, 32).I64(guestNo)
                        .U32(m.Room.Id).U32(ChannelId));
                break;
            }
        case GP.PTCL_EVENT_SEND_GIFT:
        case GP.PTCL_EVENT_SEND_DART_GIFT:
        case GP.PTCL_EVENT_SEND_SEED_GIFT:
        case GP.PTCL_EVENT_SEND_CHAR_GIFT:
            {
                // The gift lands in the receiver's box; the receiver is told who sent it.
                Body.ReadStr(r, 32);
                Member to;
                if (m_Members.TryGetValue(r.ReadInt64(), out to))
                {
                    uint code = r.ReadUInt32();
                    to.AddGift(code, m.NickName);
                    Push(to, (GP)ptcl, new Body().Str(m.NickName, 32).I64(m.MemberNo).U32(code));
                }
                break;
            }
        case GP.PTCL_REQ_CHECK_KEEP_ALIVE:
            Ans(c, GP.PTCL_ANS_CHECK_KEEP_ALIVE, new Body());
            break;
        case GP.PTCL_NOTIFY_GUIDE_VIEW:
            m.Guide |= r.ReadInt32();
            break;
        case GP.PTCL_REQ_GAME_EXIT:
            Ans(c, GP.PTCL_ANS_GAME_EXIT, new Body());
            break;
        case GP.PTCL_REQ_RANK_MY_LIST:
            RankList(c, m, r.ReadByte(), r.ReadByte());
            break;
        case GP.PTCL_REQ_RANK_MY_INFO:
            {
                int type = r.ReadByte();
                Body b = new Body().B((int)ANS_RANK_MY_INFO.eAnsCode.ANS_MY_LOCAL_RANK_INFO_SUCCESS).B(type)
                    .I32((int)m.StraightMax).I32((int)m.DungeonMax);
                for (int depth = 0; depth < 5; depth++)
                    b.I32(Ranked(m, depth, type).IndexOf(m) + 1);
                Ans(c, GP.PTCL_ANS_RANK_MY_INFO, b);
                break;
            }
        case GP.PTCL_REQ_RANK_USER_LIST:
            {
                // The friends' records, for each member number asked (-1 is an empty slot).
                Body b = new Body().I32(30);
                for (int i = 0; i < 30; i++)
                {
                    Member f;
                    if (m_Members.TryGetValue(r.ReadInt64(), out f))
                        b.I64(f.MemberNo).I32((int)f.DungeonMax).I32((int)f.StraightMax);
                    else
                        b.I64(-1).I32(0).I32(0);
                }
                Ans(c, GP.PTCL_ANS_RANK_USER_LIST, b);
                break;
            }
        }
    }

    void Connect(Connection c, BinaryReader r)
    {
        int insert = r.ReadByte();
        uint version = r.ReadUInt32();
        string nick = Body.ReadStr(r, 32);
        r.ReadBytes(7);
        long no = r.ReadInt64();

        Member m;
        bool isNew = !m_Members.TryGetValue(no, out m);
        ANS_GAME_CONNECTION.eAnsCode code = isNew ? ANS_GAME_CONNECTION.eAnsCode.MAKE_CHAR_SUCCESS_CONNECTION
            : ANS_GAME_CONNECTION.eAnsCode.SUCCESS_CONNECTION;
        if (version != PtclVersion)
            code = ANS_GAME_CONNECTION.eAnsCode.FAIL_PROTOCOL_VERSION;
        else if (isNew)
        {
            // A member not seen before starts as a new character.
            m = new Member(no, (ushort)(m_Members.Count + 1), DataManager.GetSeedDataCount());
            m_Members.Add(no, m);
        }
        DateTime last = m == null ? DateTime.Now : m.LastLogin;
        bool inGame = false;
        if (m != null && code != ANS_GAME_CONNECTION.eAnsCode.FAIL_PROTOCOL_VERSION)
        {
            if (m.Conn != null && m.Conn != c)
            {
                // A second login: the older connection is told and let go.
                Push(m, GP.PTCL_EVENT_GM_DUPLICATION_OUT, new Body());
                m.Conn.Member = null;
                LeaveRoom(m);
            }
            inGame = m.Room != null && m.Room.Playing;
            m.Conn = c;
            c.Member = m;
            m.NickName = nick;
            m.LastLogin = DateTime.Now;
        }
        ANS_GAME_CONNECTION.eInsertAnsCode insertCode = insert != (int)ANS_GAME_CONNECTION.eInsertType.INSERT_TYPE_GAME || inGame
            ? ANS_GAME_CONNECTION.eInsertAnsCode.INSERT_SUCESS : ANS_GAME_CONNECTION.eInsertAnsCode.INSERT_FAIL;
        Ans(c, GP.PTCL_ANS_GAME_CONNECTION, new Body().B((int)code).U16(m == null ? 0 : m.Uid).Str(nick, 32).I64(Time(last))
            .B(insert).B((int)insertCode).B(NoticeUrl != null ? 1 : 0).Str(NoticeUrl, 104).B(CheckUrl != null ? 1 : 0).Str(CheckUrl, 104)
            .Str(GlobalMyInfo.Url_JungleBellPage, 104));
    }

    #region Money, levels, items and times
    static int Cap(long v)
    {
        return (int)Math.Min(v, MaxMoney);
    }

    static bool Pay(Member m, int coin, int cash)
    {
        if (m.Coin < coin || m.Cash < cash)
            return false;
        m.Coin -= coin;
        m.Cash -= cash;
        return true;
    }

    /// <summary>
    /// The level the client shows for this exp: each level starts at its row of maxgrade_smart.
    /// </summary>
    static int Level(uint exp)
    {
        int level = 0;
        while (level < MaxLevel && exp >= DataManager.GetExp_ByLevel(level + 1))
            level++;
        return level;
    }

    /// <summary>
    /// What GlobalMyInfo.ApplyItem does on the client for the same item.
    /// </summary>
    static void ApplyItem(Member m, uint code)
    {
        ItemData item = DataManager.GetItemData((int)code);
        switch (item.mType)
        {
        case ItemData.Type.CoinCoupon:
        case ItemData.Type.CoinGiftCard:
            m.Coin = Cap(m.Coin + item.mValue);
            break;
        case ItemData.Type.CashGiftCard:
        case ItemData.Type.CashCoupon:
            m.Cash = Cap(m.Cash + item.mValue);
            break;
        case ItemData.Type.Exp:
            m.Exp += (uint)item.mValue;
            break;
        case ItemData.Type.RareBell:
        case ItemData.Type.TimeUpAdv:
        case ItemData.Type.RareBlock:
        case ItemData.Type.BettingUp:
        case ItemData.Type.UnlimitHintAndMix:
        case ItemData.Type.MysteryBomb:
            m.FreeItems[item.mType - ItemData.Type.RareBell]++;
            break;
        }
    }

    bool UseGift(Member m, uint code)
    {
        if (!DataManager.HasSeedData((int)code))
        {
            ApplyItem(m, code);
            return true;
        }
        JoyLine l = m.Lines[(int)code - FirstSeed];
        if (l.Seed != 0 || l.FreeSlot() < 0)
            return false;
        Plant(l, code);
        return true;
    }

    // The dates and times as the game's TpUtil reads them: joypot and login times as
    // yyyyMMddHHmmss, the dart times in seconds since 1970.
    static long Time(DateTime t)
    {
        return t == DateTime.MinValue ? 0 : TpUtil.DateTimeToLong(t);
    }

    static long Seconds(DateTime t)
    {
        return t == DateTime.MinValue ? 0 : (long)(t - new DateTime(1970, 1, 1)).TotalSeconds;
    }
    #endregion

    #region Joypot
    static JoyLine Line(Member m, int page, int slot)
    {
        int i = page * 9 + slot;
        return i >= 0 && i < m.Lines.Length && slot < 9 ? m.Lines[i] : null;
    }

    static void Plant(JoyLine l, uint seed)
    {
        l.Seed = seed;
        l.CurChar = seed;
        l.Exp = 0;
        l.State = enum_JoyPotState.NORMAL;
        l.Start = l.LastCare = DateTime.Now;
    }

    /// <summary>
    /// The seed's level by its exp, as MySeed.ForceExp counts it (4 is the top).
    /// </summary>
    static int SeedLevel(JoyLine l)
    {
        if (l.Seed == 0)
            return 0;
        SeedData d = DataManager.GetSeedData((int)l.Seed);
        return d.mExp.Count(x => l.Exp >= x);
    }

    ANS_BUY_JOYPOT_SEED.Ret BuySeed(Member m, uint code)
    {
        if (!DataManager.HasSeedData((int)code))
            return ANS_BUY_JOYPOT_SEED.Ret.BUY_JOYPOT_SEED_NOT_FIND;
        SeedData d = DataManager.GetSeedData((int)code);
        JoyLine l = m.Lines[(int)code - FirstSeed];
        if (Level(m.Exp) < d.mLevel)
            return ANS_BUY_JOYPOT_SEED.Ret.BUY_JOYPOT_SEED_LEVEL_ERROR;
        if (l.Seed != 0)
            return ANS_BUY_JOYPOT_SEED.Ret.BUY_JOYPOT_SEED_DUPLICATION;
        if (!Pay(m, d.mCoin, d.mCash))
            return ANS_BUY_JOYPOT_SEED.Ret.BUY_JOYPOT_SEED_SHORTAGE_MONEY;
        Plant(l, code);
        return ANS_BUY_JOYPOT_SEED.Ret.BUY_JOYPOT_SEED_SUCCESS;
    }

    /// <summary>
    /// A care (NORMAL) that comes after the last one costs the seed's care coin for its level; the
    /// NORMAL the client sends for a seed just planted, and a LACK report, cost nothing.
    /// </summary>
    void JoyState(Connection c, Member m, JoyLine l, enum_JoyPotState state, long careStart)
    {
        ANS_UPDATE_JOYPOT_STATE.Ret ret = ANS_UPDATE_JOYPOT_STATE.Ret.JOYPOT_STATE_UPDATE_SUCCESS;
        bool paid = false;
        if (l == null || l.Seed == 0)
            ret = ANS_UPDATE_JOYPOT_STATE.Ret.JOYPOT_STATE_UPDATE_ERROR;
        else if (state == enum_JoyPotState.NORMAL && (l.State == enum_JoyPotState.LACK || TpUtil.LongToDateTime(careStart) >= l.LastCare.AddMinutes(1)))
        {
            int level = SeedLevel(l);
            paid = Pay(m, level < 4 ? DataManager.GetSeedData((int)l.Seed).mCareCoin[level] : 0, 0);
            if (!paid)
                ret = ANS_UPDATE_JOYPOT_STATE.Ret.JOYPOT_STATE_UPDATE_SHORTAGE_MONEY;
            else
            {
                l.State = state;
                l.LastCare = TpUtil.LongToDateTime(careStart);
            }
        }
        else
            l.State = state;
        Ans(c, GP.PTCL_ANS_UPDATE_JOYPOT_STATE, new Body().B((int)ret).U32(l == null ? 0 : l.Seed).I64(m.Coin)
            .B((int)(paid ? ANS_UPDATE_JOYPOT_STATE.eBool.DecreaseCoin_TRUE : ANS_UPDATE_JOYPOT_STATE.eBool.DecreaseCoin_FALSE)));
    }

    /// <summary>
    /// A grown seed hatches into the character its life time gives (MySeed.CalcLeftState); the
    /// character carries a gift, the seed of its line, for the member to pass on.
    /// </summary>
    static ANS_UPDATE_JOYPOT_CREATE_CHAR.Ret CreateChar(Member m, JoyLine l)
    {
        if (l == null)
            return ANS_UPDATE_JOYPOT_CREATE_CHAR.Ret.CREATE_CHAR_PAGE_ERROR;
        if (l.Seed == 0)
            return ANS_UPDATE_JOYPOT_CREATE_CHAR.Ret.CREATE_CHAR_SEEDCODE_ERROR;
        if (SeedLevel(l) < 4)
            return ANS_UPDATE_JOYPOT_CREATE_CHAR.Ret.CREATE_CHAR_LEVLE_ERROR;
        int slot = l.FreeSlot();
        if (slot < 0)
            return ANS_UPDATE_JOYPOT_CREATE_CHAR.Ret.CREATE_CHAR_MAX;
        SeedData d = DataManager.GetSeedData((int)l.Seed);
        if (!Pay(m, d.mCharCoin, d.mCharCash))
            return ANS_UPDATE_JOYPOT_CREATE_CHAR.Ret.CREATE_CHAR_SHORTAGE_MONEY;
        double life = (DateTime.Now - l.Start).TotalMinutes;
        MySeed.LeftState left = life < d.mCharMin[0] ? MySeed.LeftState.Good : life < d.mCharMin[1] ? MySeed.LeftState.Normal : MySeed.LeftState.Bad;
        l.Chars[slot] = (uint)d.mCharCode[(int)left];
        l.Gifts[slot] = l.Seed;
        l.CurChar = l.Chars[slot];
        l.Seed = 0;
        return ANS_UPDATE_JOYPOT_CREATE_CHAR.Ret.CREATE_CHAR_SUCCESS;
    }

    static ANS_BUY_JOYPOT_SPECIAL_ITEM.Ret SpecialItem(Member m, JoyLine l, int code, uint charCode, out uint changed)
    {
        changed = 0;
        if (l == null || !DataManager.HasJoyItemData(code))
            return ANS_BUY_JOYPOT_SPECIAL_ITEM.Ret.BUY_JOYPOT_SPECIAL_ITME_FAIL;
        JoyItemData item = DataManager.GetJoyItemData(code);
        int slot = Array.IndexOf(l.Chars, charCode);
        if (Level(m.Exp) < item.mLevel)
            return ANS_BUY_JOYPOT_SPECIAL_ITEM.Ret.BUY_JOYPOT_SPECIAL_ITME_LEVEL_ERROR;
        if (item.mType == JoyItemData.Type.MaxLevel && (l.Seed == 0 || SeedLevel(l) >= 4))
            return ANS_BUY_JOYPOT_SPECIAL_ITEM.Ret.BUY_JOYPOT_SPECIAL_ITME_TYPE1_SEED_ERROR;
        if (item.mType != JoyItemData.Type.MaxLevel && (charCode == 0 || slot < 0))
            return ANS_BUY_JOYPOT_SPECIAL_ITEM.Ret.BUY_JOYPOT_SPECIAL_ITME_TYPE234_CHARCODE_ERROR;
        if (!Pay(m, item.mCoin, item.mCash))
            return ANS_BUY_JOYPOT_SPECIAL_ITEM.Ret.BUY_JOYPOT_SPECIAL_ITME_MONEY_ERROR;
        // The top level for a seed; for a character, the character of the item's kind from the
        // line's seed (MyJoyLine.ChangeCurChar).
        if (item.mType == JoyItemData.Type.MaxLevel)
            l.Exp = (uint)DataManager.GetSeedData((int)l.Seed).mExp[3];
        else
        {
            MySeed.LeftState left = item.mType == JoyItemData.Type.GoodChar ? MySeed.LeftState.Good
                : item.mType == JoyItemData.Type.BadChar ? MySeed.LeftState.Bad : MySeed.LeftState.Normal;
            int line = Array.IndexOf(m.Lines, l);
            changed = l.Chars[slot] = (uint)DataManager.GetSeedData(FirstSeed + line).mCharCode[(int)left];
            l.CurChar = changed;
        }
        return ANS_BUY_JOYPOT_SPECIAL_ITEM.Ret.BUY_JOYPOT_SPECIAL_ITME_SUCCESS;
    }
    #endregion


    #region Rankings over the members seen
    /// <summary>
    /// The members of my area at this depth of the address (two digits a depth, as
    /// RankManager.SetLocalCode_Depth splits the code), best first.
    /// </summary>
    List<Member> Ranked(Member me, int depth, int rankType)
    {
        return m_Members.Values.Where(x => Area(x.LocalInfo, depth) == Area(me.LocalInfo, depth))
            .OrderByDescending(x => Score(x, rankType)).ThenBy(x => x.MemberNo).ToList();
    }

    static int Area(int local, int depth)
    {
        if (local <= 0)
            return 0;
        int depths = (int)Math.Log(local, 100.0) + 1;
        for (int d = depths - 1; d > depth; d--)
            local /= 100;
        return local;
    }

    static uint Score(Member m, int rankType)
    {
        return rankType == (int)enumRankMode.NONE_STOP_RANK ? m.DungeonMax : m.StraightMax;
    }

    void RankList(Connection c, Member m, int depth, int rankType)
    {
        List<Member> list = Ranked(m, depth, rankType);
        int mine = list.IndexOf(m);
        Body b = new Body().B(depth).I32((int)Score(m, rankType)).I32(mine).B(rankType).B(mine < 100 ? 1 : 0).B(Math.Min(list.Count, 100));
        for (int i = 0; i < 100; i++)
        {
            if (i < list.Count)
                b.I64(list[i].MemberNo).I32(i + 1).I32((int)Score(list[i], rankType));
            else
                b.I64(-1).I32(0).I32(0);
        }
        Ans(c, GP.PTCL_ANS_RANK_MY_LIST, b);
    }
    #endregion
}
