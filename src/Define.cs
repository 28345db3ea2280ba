public class Define
{
    /// <summary>
    /// Fixed array sizes of packets the server reads with the same counts.
    /// </summary>
    public enum eMAX
    {
        /// <summary>
        /// Entries of REQ_SET_ADVENTURE_MAP_INFO, as many as ANS_ADVENTURE_MAP_INFO reads.
        /// </summary>
        ADVENTURE_BASE_MAP_COUNT = Smart_GameServer_Define.MAX_ADVENTURE_MAPCOUNT,
        /// <summary>
        /// Entries of REQ_SET_EMBLEM_INFO: one per emblem, 4 pages of 8 as REQ_EMBLEM_INFO reads them.
        /// </summary>
        GIFT_EMBLEM_COUNT = Smart_GameServer_Define.MAX_EMBLEM_PAGE * Smart_GameServer_Define.MAX_EMBLEM_PAGE_COUNT,
    }
}
