public static class Smart_RoutingServer_Define
{
    //----------------------
    //공통되지 않은 정의
    //----------------------
    // RoutingServer
	public const int MAX_CLIENT = 3000;
	/// <summary>
	/// Half of the game server's NAMELEN of 32, so a name stored with that length can be too long
	/// for a routing-side buffer.
	/// </summary>
	public const int NAMELEN = 16;
	public const int MAX_FRIEND = 50;      /* 친구의 숫자 */

	/// <summary>
	/// Has the same value as PTCL_ROUTING_EXIT, but the two are separate constants with no link
	/// between them.
	/// </summary>
	public const int SMART_ROUTING_SERVER_PORTNUM = 10001;
	public const int CREATE_CONNECT_SIZE = 3;			//3개 생성

    public const int ANS_ENTRANCE_INFO_MAX_CHANNEL = 20;
}
