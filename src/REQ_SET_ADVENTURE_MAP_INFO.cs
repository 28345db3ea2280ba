/*
 * Sends a stage's map records: StageIndex first, then the code and ranking for each of the
 * ADVENTURE_BASE_MAP_COUNT entries, then Count. Every entry is sent, since the constructor fills
 * the whole array.
 */
using Messenger;

public class REQ_SET_ADVENTURE_MAP_INFO : PACKET {
	
	public byte				StageIndex;
	public ADVENTURE_MAP_INFO[]MapInfo;

	public byte				Count;

	public REQ_SET_ADVENTURE_MAP_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_SET_ADVENTURE_MAP_INFO;

		MapInfo = new ADVENTURE_MAP_INFO[(uint)Define.eMAX.ADVENTURE_BASE_MAP_COUNT];		// 스테이지 최대 맵 수

		for(uint i=0; i<(uint)Define.eMAX.ADVENTURE_BASE_MAP_COUNT; ++i)
			MapInfo[i] = new ADVENTURE_MAP_INFO();
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref StageIndex );
		for(uint i=0; i<(uint)Define.eMAX.ADVENTURE_BASE_MAP_COUNT; ++i)
		{
			SetData( ref MapInfo[i]._Code );
			// SetData takes a ref, so the cast ranking has to sit in a local before it can be
			// written as an int.
			int Rank = (int)MapInfo[i]._Ranking;
			SetData( ref Rank );
		}

		SetData( ref Count );

		Release_REQ( ref pNetMgr );
	}
}
