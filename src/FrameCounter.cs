/*
 * Counts distinct frames on which a condition held, so repeated checks within one frame add only
 * one; HasElapsedFrames compares that count with a threshold, and Reset restarts both the count
 * and the last-frame marker.
 */
using UnityEngine;
public class FrameCounter
{
    private int frameChangeCount;
    private int lastFrameWhenConditionMet = -1;

    public bool CheckConditionAndUpdate(int currentFrame, bool condition)
    {
        // Calls (5, true), (5, true), (6, true) return true, false, true and leave the count at 2.
        if (condition && currentFrame != lastFrameWhenConditionMet)
        {
            lastFrameWhenConditionMet = currentFrame;
            frameChangeCount++;
            return true;
        }
        return false;
    }

    public bool HasElapsedFrames(int frameThreshold)
    {
        return frameChangeCount >= frameThreshold;
    }

    public void Reset()
    {
        frameChangeCount = 0;
        lastFrameWhenConditionMet = -1;  // Reset tracking on reset if necessary
    }
}
