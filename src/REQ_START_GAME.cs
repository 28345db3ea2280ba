/// <summary>
/// Request with a uint MapCode followed by a Start_Type byte. eStartType lists the values for
/// starting or cancelling.
/// </summary>
public class REQ_START_GAME : PACKET {

	public enum eStartType
	{
		START_TYPE	= 0x00,
		CANCLE_TYPE	= 0x01
	};

	public uint		MapCode;
	public byte		Start_Type;

	public REQ_START_GAME( ) {
		ptcl = (ushort)P.ptcl.REQ_START_GAME;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref MapCode );
		SetData( ref Start_Type );

		Release_REQ( ref pNetMgr );
	}
}
