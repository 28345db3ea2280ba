/*
 * Keeps one static friend list, where each entry has a member number, a name and a rank that
 * starts at -1. Add and Clear hold a shared mutex, so Add's duplicate check and its append happen
 * together. Lookups, paging and SetRank read the list without the mutex. SetRank logs and returns
 * when the member is absent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

public class FriendInfo
{
    public Int64   MemberNo;
    public string  Name;
    public int     nRank;

    public FriendInfo( Int64 _MemberNo, string _name )
    {
        MemberNo = _MemberNo;
        Name = _name;

        nRank = -1;
    }
}

public static class Friends
{    
    public static List<FriendInfo> m_List = new List<FriendInfo>();
    /// <summary>
    /// Lock and UnLock log any failure from WaitOne or ReleaseMutex instead of throwing it.
    /// </summary>
    static Mutex _Mutex = new Mutex( false );

    public static void __test()
    {
        // Adds member numbers 1 to 31, named tester_1 to tester_31; Add skips any number already
        // present.
        int iLimit = 31;
        for ( int i = 0; i < iLimit; ++i )
        {
            Int64  MemberNo = i + 1;
            string szName = "tester_" + MemberNo;

            Friends.Add( MemberNo, szName );
        }
    }

    static void Lock()
    {
        try
        {
            _Mutex.WaitOne();
        }
        catch( Exception e )
        {
            ST<Util>.inst().Log( "] Friends Lock Exception : " + e.ToString() );
        }			
    }

    static void UnLock()
    {
        try
        {
            _Mutex.ReleaseMutex();
        }
        catch( Exception e )
        {
            ST<Util>.inst().Log( "] Friends UnLock Exception : " + e.ToString() );
        }
    }

    public static void Clear()
    {
        Lock();
        m_List.Clear();
        UnLock();
    }

    /// <summary>
    /// Appends entries from _start up to but not including _until, stopping at the end of the list;
    /// for example, start 10 and until 20 with 15 friends adds indices 10 to 14.
    /// </summary>
    public static void GetOurList( int _start, int _until, ref List<FriendInfo> _List )
    {
        for ( int i = _start; i < _until; ++i )
        {
            if ( i >= m_List.Count )
            {
                break;
            }

            _List.Add( m_List[ i ] );
        }
    }

    public static void Add( Int64 _MemberNo, string _name )
    {
        Lock();

        FriendInfo _Friend = FindFriendFromMemberNo( _MemberNo );
        if ( _Friend == null )
        {            
            FriendInfo Info = new FriendInfo( _MemberNo, _name );
            Friends.m_List.Add( Info );
        }

        UnLock();
    }

    public static int GetCount()
    {
        return m_List.Count;
    }    

    public static FriendInfo FindFriendFromMemberNo( Int64 _MemberNo )
    {
        return m_List.Find( delegate( FriendInfo p )
        {
            return p.MemberNo == _MemberNo;
        } );
    }

    public static int IndexOfFriend( Int64 _memberNo )
    {
        // With no match, IndexOf is given null and returns -1, since Add never stores null.
        return m_List.IndexOf( FindFriendFromMemberNo( _memberNo ) );
    }

    public static int IndexOfFriend( FriendInfo _Friend )
    {
        return m_List.IndexOf( _Friend );
    }

    public static string FindImagePathFromMemberNo( Int64 _MemberNo )
    {
        string image_path = string.Empty;

        return image_path;
    }

    public static void SetRank( Int64 memberNo, int nRank )
    {
        FriendInfo _friend = FindFriendFromMemberNo(memberNo);
        if ( _friend == null )
        {
            ST<Util>.inst().Log( "SetRank data == null" );
            return;
        }

        _friend.nRank = nRank;
    }
}
