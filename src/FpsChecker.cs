/*
 * Measures frames per second over one-second windows: the caller invokes Update once per frame,
 * and when accumulated time reaches a second it stores the frame count in mFps and returns true.
 */
using UnityEngine;

public class FpsChecker
{
    private float mCurPeriod;
    private int   mCurFrame;

    public int    mFps;

    public FpsChecker()
    {

    }

    private void Start()
    {
        mCurPeriod = 0;
        mCurFrame  = 0;
        mFps       = 0;
    }

    public bool Update()
    {
        mCurPeriod += Time.deltaTime;

        if (mCurPeriod >= 1)
        {
            // Subtracting instead of zeroing carries the overshoot into the next window; 1.02 s
            // accumulated leaves 0.02 s.
            mCurPeriod -= 1.0f;
            mFps = mCurFrame;
            mCurFrame = 0;

            return true;
        }
        else
        {
            mCurFrame++;
        }

        return false;
    }
}
