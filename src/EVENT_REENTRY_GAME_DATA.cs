/// <summary>
/// Event with no body. One constructor sets the protocol id for sending, and the other reads
/// nothing.
/// </summary>
public class EVENT_REENTRY_GAME_DATA : PACKET {
    public EVENT_REENTRY_GAME_DATA()
    {
        ptcl = (ushort)P.ptcl.EVENT_REENTRY_GAME_DATA;
    }

    public EVENT_REENTRY_GAME_DATA( ref PACKET data ) {
		Initialize_ANS( ref data );

		Release_ANS();
	}

}
