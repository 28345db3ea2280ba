/// <summary>
/// Sends the board and the play counters. All 80 cells of the 8 by 10 MapData go out row by row,
/// from MapData[0,0] to [0,9], then [1,0], and so on. MaxCombo, MixBlockUseCount and HintUseCount
/// follow.
/// </summary>
public class REQ_GAME_INFO : PACKET {
	public byte		MaxCombo;				// 최고 콤보
	public byte		MixBlockUseCount;		// 사용된 꺾어지는블럭의 수
	public byte		HintUseCount;			// 힌트 사용 수
	public byte[,]	MapData = new byte[8,10];

	public REQ_GAME_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_GAME_INFO;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		for (int i=0; i<8; ++i) {
			for (int j=0; j<10; ++j) {

				SetData( ref MapData[i,j] );
			}
        }
		SetData( ref MaxCombo );
		SetData( ref MixBlockUseCount );
		SetData( ref HintUseCount );

		Release_REQ( ref pNetMgr );
	}
}
