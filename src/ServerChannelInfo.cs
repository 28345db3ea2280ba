/*
 * Holds the server channel list, sorted from most to fewest users, and finds channels by ID.
 * setServerChannelInfo must run first: it rebuilds the list and sorts it with this class's own
 * Compare.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Messenger;

public class ServerChannelInfo : IComparer<ENTRANCE_CHANNEL> {

  public byte ChannelPage;      /// 전체 채널의 페이징 번호
  public byte ChannelPageCount; /// 전체 페이지 갯수

  public List<ENTRANCE_CHANNEL> m_Channels; // 서버 채널 전체 리스트

  public int Compare( ENTRANCE_CHANNEL _1, ENTRANCE_CHANNEL _2 )
  {
    // The reversed sign gives descending order: 30 users against 12 returns -1, so the busier
    // channel comes first.
    if ( _1.UserCount > _2.UserCount ) return -1;
    else if ( _1.UserCount < _2.UserCount ) return 1;
    else return 0;
  }

  // 서버 채널 정보를 리스트 형태로 가지고 있자~
  public void setServerChannelInfo( ref ENTRANCE_CHANNEL[] _Info, int _Count )
  {
    // Each call replaces the earlier list. Only the first _Count entries are copied, so a _Count
    // above the array length throws.
    m_Channels = new List<ENTRANCE_CHANNEL>();

    for( int i = 0; i < _Count; ++i ) {
      ENTRANCE_CHANNEL channel = new ENTRANCE_CHANNEL();
      channel = _Info[ i ];

      m_Channels.Add( channel );
    }

    // 유저수에 따라서 정렬해주자~
    m_Channels.Sort( this );
  }

  public ENTRANCE_CHANNEL getChannelInfoByChannelID( ushort _ID )
  {
    // Returns null both before any list is set and when no ID matches.
    if ( m_Channels == null ) return null;
    if ( m_Channels.Count == 0 ) return null;

    ENTRANCE_CHANNEL channel = null;

    foreach( ENTRANCE_CHANNEL _channel in m_Channels ) {
      if( _channel.ID == _ID ) {
        channel = _channel;
        break;
      }
    }

    return channel;
  }

  public void Test()
  {
    ST<Util>.inst().Log( "After Sorting : ChannelCount  : " + m_Channels.Count );

    foreach ( ENTRANCE_CHANNEL _channel in m_Channels ) {
      ST<Util>.inst().Log( "Channel ID " + _channel.ID + ",IP : " + _channel.IP + " User Count : " + _channel.UserCount );
    }
  }
}
