/// <summary>
/// One emblem: its index byte and its value.
/// </summary>
public class EMBLEM_INFO {
	public byte	EmblemIndex;
	public uint	Value;
}

/// <summary>
/// One emblem entry together with where it was obtained, its sequence number and its step-up byte.
/// </summary>
public class SET_EMBLEM_INFO {
	
	public enum ePlace
	{
		GAME_END_OBTAIN_PLACE	= 0x00,	// 배팅코인 이겼을 때 // 연승 !!! // GameEnd
		ACCESS_OBTAIN_PLACE	= 0x01,	// 사이트 전체 접속 횟수. (하루 하나씩 only)		// My Info Return 에서 요청함.
		FRIEND_OBTAIN_PLACE	= 0x02,	// 친구 초대 횟수. (주짓수 도장 스택1, 무적똘마니 스택1)  // Event Invite
		DART_OBTAIN_PLACE		= 0x03,	// 다트 던져서 발견 하는 경우
		BUY_OBTAIN_PLACE		= 0x04,	// 유저가 상점에서 대부기를 구입한 경우
		JOYPOT_OBTAIN_PLACE	= 0x05,	// 공 100개 만들어 낸 경우		// Game Result 에서 요청함.
		TUTORIAL_OBTAIN_PLACE	= 0x06 // 툐툐리얼 마지막에서 획득하는 대부기
	};
	
	public enum eStep
	{
		STEP_UP_OK	= 0x00,
		STEP_UP_NONE	= 0x01
	};

	public EMBLEM_INFO Emblem_Info = new EMBLEM_INFO();	
	public byte	Obtain_Place;
	/// <summary>
	/// Sequence_Number is -1 before the server has assigned one.
	/// </summary>
	public long	Sequence_Number;		// 대부기 정보 ( 구입, 친구초대, 그림발견 ) 클라이언트에서는 게임시작전에 -1이며, 서버에서 시퀀스 넘버를 받지 못한 상태입니다...
	public byte	Step_Up;					// StepUp (제국인 경우 그 다음 왕국을 받아옴)
}

/// <summary>
/// Sends GIFT_EMBLEM_COUNT entries, then Count, then TotalEmblemCount.
/// </summary>
public class REQ_SET_EMBLEM_INFO : PACKET {
	public byte	Count;
	public uint	TotalEmblemCount;

	/// <summary>
	/// The array is filled in the constructor, so every slot is non-null when SendData runs.
	/// </summary>
	public SET_EMBLEM_INFO[] EmblemInfoData = new SET_EMBLEM_INFO[(uint)Define.eMAX.GIFT_EMBLEM_COUNT];

	public REQ_SET_EMBLEM_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_SET_EMBLEM_INFO;

		for(int i=0; i<(uint)Define.eMAX.GIFT_EMBLEM_COUNT; ++i)
			EmblemInfoData[i] = new SET_EMBLEM_INFO();
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		for(uint i=0; i<(uint)Define.eMAX.GIFT_EMBLEM_COUNT; ++i)
		{
			// EMBLEM_INFO
			SetData( ref EmblemInfoData[i].Emblem_Info.EmblemIndex );
			SetData( ref EmblemInfoData[i].Emblem_Info.Value );

			// GameEmblem
			SetData( ref EmblemInfoData[i].Obtain_Place );
			SetData( ref EmblemInfoData[i].Sequence_Number );
			SetData( ref EmblemInfoData[i].Step_Up );
		}

		SetData( ref Count );
		SetData( ref TotalEmblemCount );
		
		Release_REQ( ref pNetMgr );
	}
}
