/*
 * Nation codes and address depths, ordered nation (0) through dong (4).
 */
using UnityEngine;

public enum enumNationCode
{
    KOREA = 1,
}

public enum enumAddressDepth
{
    NATION = 0,
    STATE,
    CITY,
    WARD,
    DONG,
    MAX_DEPTH
}
