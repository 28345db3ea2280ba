/*
 * Holds a duration and the time elapsed toward it, which starts at zero.
 */
using UnityEngine;

public class DecreaseTimeData
{
    public DecreaseTimeData(float _decreaseTime)
    {
        DecreaseTime = _decreaseTime;
        ElapsedTime = 0;
    }
    public float DecreaseTime;
    public float ElapsedTime;
}
