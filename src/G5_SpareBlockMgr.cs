/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using UnityEngine.Assertions;
using UnityEngine;

public class G5_SpareBlockMgr
{
    public G5_SpareBlockMgr()
    {
    }
}
