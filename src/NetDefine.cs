using UnityEngine;
using Network;

public class NetDefine
{
    public const int MAX_CLIENT = 3000;
    public const int NAMELEN = 16;
    public const int IP_LEN = 16;						// IP string byte length
    public const int BUFFER_SIZE = 5120;
    /// <summary>
    /// The size of both the send buffer and the receive buffer. It is also the largest whole packet
    /// the receive thread accepts.
    /// </summary>
    public const int SEND_BUFFER_SIZE = 32768;
    public const int MAX_SEND_BUFFER_SIZE = 65536;		// NetClient에서 사용할 SendPacket의 최대 사이즈

    /// <summary>
    /// Only the top 3 bits of a mark are compared against this value. The lower bits carry the
    /// sequence number and key.
    /// </summary>
    public const ushort STARTMARK    = 0xe000;				// Start Mark of Packet
    /// <summary>
    /// The header is 4 ushorts in wire order: Mark, CheckSum, size, ptcl.
    /// </summary>
    public const uint PACKET_HEADER_SIZE = 8;    			// Ptcl+DataSize+CheckSum+Mark Packet size

    public const int CLIENT_DISCONNECT = 1;            					// Client Disconnect
    public const int CLIENT_KEEPALIVE = 10;
    public const int CLIENT_GRACEFUL_DISCONNECT = 3;            			// Client Disconnecting
    
    public const int COMMAND_CHECK_NETSTATE = 4;

    // Socket Connect                                                     
    public const int SERVER_CONNECT = 5;				// Server Con vs Rout Con
    public const int SERVER_CONNECT_FAIL = 6;
    public const int SERVER_DISCONNECT = 7;

    public const int PTCL_P2P_NOTIFICATION = 11;      
    public const int WAIT_CONNECT_SEC = 20;
    public const int KEEP_AVLIE_SERVER_SEC = 8;			// client 와 server 의 커넥션 유휴 타임
    public const int KEEP_AVLIE_WAIT_SEC = 6;			// 판단 결정을 위해 기다리는 시간
    public const int OTHER_PACKET_WAITING_SEC = 10;

    /// <summary>
    /// Is added into the low bits of each outgoing mark. It must have at least 20 entries, because
    /// ApplyUnionMark indexes 0..19.
    /// </summary>
    public static byte[] Key = new byte[20];

    private enum enumGameLevel
    {
        BEGINNER,
        EASY,
        NORMAL,
        HARD,
        FREE,
        CHALLENGE,
    }

    private enum enumGameRunType
    {
        RUNNING,
        CHECKING,
        NO_RUNNGING,
    }
}
