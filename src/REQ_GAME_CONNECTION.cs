/// <summary>
/// Builds the connection request. The constructor sets the protocol id and a protocol version of
/// 82, which callers cannot change because the field is private. SendData writes, in this order:
/// insert type, version, a 32-length nickname, channel id, country code, device, member number and
/// last login date. Before writing ConnectDevice it overwrites the field with the Android value, so
/// any device the caller set is replaced. It also logs the country code and the device.
/// </summary>
public class REQ_GAME_CONNECTION : PACKET {

	public enum eDeviceType
	{
		IPHONE_DEVICE			= 0x00,		// 아이폰
		ANDROID_DEVICE		= 0x01,		// 안드로이드
		FACEBOOK_DEVICE		= 0x02,		// 팩북
	};

	public enum eInsertType
	{
		INSERT_TYPE_LOBBY			= 0x00,
		INSERT_TYPE_GAME			= 0x01,
		INSERT_TYPE_FRIEND			= 0x02
	};

    public byte InsertType;
    private uint PtclVersion;
	public string NickName;
	public ushort ChannelID;		// 채널아이디 추가 2012/02/16

	public int CountryCode;			// 국가별 국가 코드
	public byte ConnectDevice;		// iPhone, Android, Facebook
	public long MemberNo;			// Facebook MemberNo

	public long LastLoginDate;		// 마지막접속시간 추가. 2012.12.05

	public REQ_GAME_CONNECTION() {
		ptcl = (ushort)P.ptcl.REQ_GAME_CONNECTION;
		PtclVersion = 82; // 프로토콜  버전
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		SetData( ref InsertType );
        SetData( ref PtclVersion );
		SetData( ref NickName, 32 );
        SetData(ref ChannelID);

		SetData (ref CountryCode);

        // android : 1, iphone : 0, facebook : 2
        ConnectDevice = (byte)eDeviceType.ANDROID_DEVICE;

		SetData (ref ConnectDevice);

		ST<Util>.inst().Log("REQ_GAME_CONNECTION  -  CountryCode-->" + CountryCode + ", ConnectDevice -> " + ConnectDevice);

		SetData( ref MemberNo );
		SetData( ref LastLoginDate );

		Release_REQ( ref pNetMgr );
	}
}
