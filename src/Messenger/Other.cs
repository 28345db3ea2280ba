/*
 * Parses two answers whose record counts are set by the code, not by a count field: 40 adventure
 * map entries and 5 coupon entries. Each constructor reads its fields in wire order.
 */
using System;
using UnityEngine;
using Network;

namespace Messenger
{
public class ADVENTURE_MAP_INFO {
    public uint _Code;
    public enum_MapRankState _Ranking;
}
public class ANS_ADVENTURE_MAP_INFO : PACKET
{
    public byte AnsCode;
    public byte Count;
    public byte StageIndex;
    /// <summary>
    /// The loop below fills all 40 slots, so the body is 3 + 40 × 8 = 323 bytes whatever Count
    /// holds.
    /// </summary>
    public ADVENTURE_MAP_INFO[] MapInfo = new ADVENTURE_MAP_INFO[40];
    public ANS_ADVENTURE_MAP_INFO(ref PACKET data)
        : base()
    {
        Initialize_ANS(ref data);
        GetData(ref AnsCode);
        GetData(ref Count);
        GetData(ref StageIndex);
        for (int i = 0; i < 40; i++)
        {
            MapInfo[i] = new ADVENTURE_MAP_INFO();
            GetData(ref MapInfo[i]._Code);
            // The rank arrives as a 4-byte integer and is cast to enum_MapRankState without
            // checking that it names a member.
            int _RankTemp = 0;
            GetData(ref _RankTemp);
            MapInfo[i]._Ranking = (enum_MapRankState)_RankTemp;
        }
        Release_ANS();
    }
    public enum eAnsCode
    {
        SUCCESS = 0,
        INDEX_ERROR = 1,
        LOADING_MAPINFO = 2,
        FAIL = 3
    }
}

public class BATTING_COUPON_INFO {
    public uint Batting_Coupon_Code;
    public byte Count;
}
public class ANS_BATTING_COUPON_INFO : PACKET
{
    public BATTING_COUPON_INFO[] HaveCoupon;
    public uint CouponCount;// 쿠폰종류수
    public ANS_BATTING_COUPON_INFO(ref PACKET data)
        : base()
    {
        Initialize_ANS(ref data);
        // Five entries of 5 bytes each come before the 4-byte CouponCount, so the body is 29
        // bytes.
        int _HaveCoupon_Count = 5; // 서버와 약속이 있다.
        HaveCoupon = new BATTING_COUPON_INFO[_HaveCoupon_Count];
        for (int i = 0; i < _HaveCoupon_Count; i++)
        {
            HaveCoupon[i] = new BATTING_COUPON_INFO();
            GetData(ref HaveCoupon[i].Batting_Coupon_Code);
            GetData(ref HaveCoupon[i].Count);
        }
        GetData(ref CouponCount);
        Release_ANS();
    }
}
}
