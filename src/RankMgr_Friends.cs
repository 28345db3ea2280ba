/*
 * Builds friend leaderboards by asking the server for friends' records in batches of 30 and
 * keeping two lists, one valued by straight wins and one by max meter. Checking_ByServer sends a
 * batch, and NetworkUpdate stores the answer and calls Checking_ByServer again, so batches chain
 * until every friend is covered. Then Sorting_All merges the player's own entry and sorts both
 * lists highest first. After that, mIsRefreshByServer makes later checks only re-sort, until
 * Initialze resets the pass.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

//#################################################
// 친구 데이터 (End Point)
//#################################################

public static class RankMgr_Friends
{
    // I Have to Refresh By Server.
    static bool mIsRefreshByServer = false;
    /// <summary>
    /// Position in Friends.m_List of the next batch's first friend, advanced by 30 for each answer.
    /// </summary>
    static int mIndexOfChecking = 0;

    // A Class To Check.
    public class User
    {
        public long mMemberNo;
        public int Value;       // Win or Meter.
    }

    // Sorting By Win Count
    class UserOrderByDesc : IComparer<User>
    {
        /// <summary>
        /// Orders highest value first, and equal values compare as 0. List.Sort is not stable, so
        /// friends with equal records can come out in any order.
        /// </summary>
        public int Compare(User _1, User _2)
        {
            if (_1.Value > _2.Value)
                return -1;
            if (_1.Value < _2.Value)
                return 1;
            return 0;
        }
    }

    // Sorting By Win Count
    class UserOrderByAsc : IComparer<User>
    {
        public int Compare(User _1, User _2)
        {
            if (_1.Value > _2.Value)
                return 1;
            if (_1.Value < _2.Value)
                return -1;
            return 0;
        }
    }
    static UserOrderByDesc _ForDescending = new UserOrderByDesc();
    static UserOrderByAsc _ForAscending = new UserOrderByAsc();

    // List (I need 2 Users. One is MaxMeter User and the other is Straight Win User.)
    static List<User> m_List_OrderByStraightWin = new List<User>();
    static List<User> m_List_OrderByMaxMeter = new List<User>();




    public static void Initialze()
    {
        // Resets the pass, so the next Checking_ByServer starts again from the first friend with
        // empty lists.
        mIsRefreshByServer = false;
        mIndexOfChecking = 0;
        m_List_OrderByStraightWin.Clear();
        m_List_OrderByMaxMeter.Clear();
    }

    public static void Checking_ByServer()
    {
        // Once a pass has finished, later calls only re-sort, which also picks up changes to the
        // player's own best values.
        if (mIsRefreshByServer)
        {
            ST<Util>.inst().Log("Friend Ranking Check------- but already did it . so return!!!");
            Sorting_All();
            return;
        }

        int _countOfFriends = Friends.GetCount();
        ST<Util>.inst().Log("Friend Ranking Check IndexOfChecking :" + mIndexOfChecking + ",Friends.Count : " + _countOfFriends);

        // Example: with 45 friends, batches start at 0 and 30. After the second answer the index
        // is 60, which is at least 45, so the pass ends here.
        if (mIndexOfChecking >= _countOfFriends)
        {
            ST<Util>.inst().Log("Friend Ranking Check Over!!  Sorting now!!");
            Sorting_All();
            mIsRefreshByServer = true;
            return; // Sorting 한 후 더이상 Check하지 않음.
        }

        // The request always carries 30 keys. In the 45-friend example, the second batch fills 15
        // keys and pads the other 15.
        long[] UserKey = new long[30];
        for (int i = 0; i < 30; ++i)
        {
            if (mIndexOfChecking + i >= _countOfFriends)
                UserKey[i] = -1; // -1은 ChecktList에 포함되지 않음.
            else
                UserKey[i] = Friends.m_List[mIndexOfChecking + i].MemberNo;
        }

        ST<G5_NetMgr>.inst().SendREQ_RANK_USER_LIST(UserKey);
    }

    public static void NetworkUpdate(ref PACKET _ReceivedPacket)
    {
        ANS_RANK_USER_LIST _ANS = new ANS_RANK_USER_LIST(ref _ReceivedPacket);
        string _log = "ANS_RANK_USER_LIST  log------------\n";
        // The -1 padding slots are left out, as they were of the check list: a padding entry
        // would take a friend's place among the equal records.
        for (int i = 0; i < 30; ++i)
        {
            stFriendRankInfo _Data = _ANS.UserList[i];
            // The log text is built only while logging is on.
            if (ST<Util>.inst().IsLoging)
            {
                _log += string.Format("{0:00}] MemberNo:{1}, Win:{2}, Meter :{3}\n", i, _Data.uKey, _Data.nWin, _Data.nMeter);
            }
            if (_Data.uKey <= 0)
                continue;

            // Each friend goes into both lists as a separate object, so each sort and value update
            // affects only its own list.
            User user2 = new User();
            user2.mMemberNo = _Data.uKey;
            user2.Value = _Data.nWin;
            m_List_OrderByStraightWin.Add(user2);

            User user = new User();
            user.mMemberNo = _Data.uKey;
            user.Value = _Data.nMeter;
            m_List_OrderByMaxMeter.Add(user);
        }


        ST<Util>.inst().Log(_log);

        // Advances by a full batch even when fewer entries were filled, then sends the next batch
        // or finishes.
        mIndexOfChecking += 30;
        Checking_ByServer();
    }

    // My MaxMeter is not in List So I insert.
    static void Refresh_MyMaxMeter()
    {
        // The player is added only with a nonzero best. An existing entry for the player, such as
        // one returned by the server, takes the local value instead of gaining a second entry.
        if (GlobalMyInfo.m_MaxMeter == 0)
            return;

        bool _IsFind = false;
        foreach (User _User in m_List_OrderByMaxMeter)
        {
            if (_User.mMemberNo == GlobalMyInfo.m_MemberNo)
            {
                _User.Value = GlobalMyInfo.m_MaxMeter;
                _IsFind = true;
                break;
            }
        }

        if (_IsFind == false)
        {
            User _NewUser = new User();
            _NewUser.mMemberNo = GlobalMyInfo.m_MemberNo;
            _NewUser.Value = GlobalMyInfo.m_MaxMeter;
            m_List_OrderByMaxMeter.Add(_NewUser);
        }
    }

    // My StraightMaxMeter is not in List So I insert.
    static void Refresh_MyStraightWin()
    {
        // Same merge as Refresh_MyMaxMeter, using the player's best straight-win count.
        if (GlobalMyInfo.m_Straight_Win_Count_Max== 0)
            return;

        bool _IsFind = false;
        foreach (User _User in m_List_OrderByStraightWin)
        {
            if (_User.mMemberNo == GlobalMyInfo.m_MemberNo)
            {
                _User.Value = GlobalMyInfo.m_Straight_Win_Count_Max;
                _IsFind = true;
                break;
            }
        }

        if (_IsFind == false)
        {
            User _NewUser = new User();
            _NewUser.mMemberNo = GlobalMyInfo.m_MemberNo;
            _NewUser.Value = GlobalMyInfo.m_Straight_Win_Count_Max;
            m_List_OrderByStraightWin.Add(_NewUser);
        }
    }
    public static void Sorting_All()
    {
        // Merges the player's own entries before sorting, so the player is ranked among the
        // friends.
        Refresh_MyStraightWin();
        Refresh_MyMaxMeter();

        m_List_OrderByMaxMeter.Sort(_ForDescending);
        m_List_OrderByStraightWin.Sort(_ForDescending);
    }

    public static User GetRank_byMaxMeter(int _index)
    {
        // The index is 0-based, and out of range gives null, which Refresh_FriendUI shows as an
        // empty row.
        if (_index >= 0 && _index < m_List_OrderByMaxMeter.Count)
        {
            return m_List_OrderByMaxMeter[_index];
        }
        return null;
    }

    public static User GetRank_byStraightWin(int _index)
    {
        if (_index >= 0 && _index < m_List_OrderByStraightWin.Count)
        {
            return m_List_OrderByStraightWin[_index];
        }
        return null;
    }

    public static int GetMyRank_byStraightWin()
    {
        // Returns the player's 0-based position in the sorted list, or -1 when the player is not
        // in it.
        int _RetVal = -1;
        for (int i = 0; i < m_List_OrderByStraightWin.Count; ++i)
        {
            User _User = m_List_OrderByStraightWin[i];
            if (_User.mMemberNo == GlobalMyInfo.m_MemberNo)
            {
                _RetVal = i;
                break;
            }
        }

        return _RetVal;
    }

    public static int GetMyRank_byMaxMeter()
    {
        // Same search as GetMyRank_byStraightWin, over the max-meter list.
        int _RetVal = -1;
        for (int i = 0; i < m_List_OrderByMaxMeter.Count; ++i)
        {
            User _User = m_List_OrderByMaxMeter[i];
            if (_User.mMemberNo == GlobalMyInfo.m_MemberNo)
            {
                _RetVal = i;
                break;
            }
        }

        return _RetVal;
    }
}
