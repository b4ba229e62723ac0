/*
 * Holds one touch or mouse gesture and classifies it. An ended gesture is a tap when its start and
 * end lie within minTouchDistance of each other, otherwise a swipe, and any gesture that has not
 * ended is none. SetType returns true only for taps. The constructor that takes points forces the
 * phase to Ended before classifying.
 */
using UnityEngine;

public class CGesture
{
    public enum EType
    {
        none, tap, longTap, doubleTap, swipe
    };

    public Vector2 startPoint;
    public Vector2 endPoint;
    public float timeTap;
    public int tapCount;
    public EType type;
    public TouchPhase phase;
    public Vector2 deltaPos;

    float minTouchDistance = 25;

    public CGesture()
    {
        startPoint = Vector2.zero;
        endPoint = Vector2.zero;
        timeTap = 0;
        tapCount = 0;
        type = EType.none;
    }

    public CGesture(Vector2 start, Vector2 end, float time, int count)
    {
        startPoint = start;
        endPoint = end;
        timeTap = time;
        tapCount = count;
        phase = TouchPhase.Ended;

        SetType();
    }

    public bool SetType()
    {
        if (phase == TouchPhase.Ended)
        {
            // Example: a start at (0,0) and an end at (20,15) are exactly 25 apart, which counts
            // as a tap; 26 apart counts as a swipe.
            if (Vector2.Distance(startPoint, endPoint) <= minTouchDistance)
            {
                type = EType.tap;
            }
            else
            {
                type = EType.swipe;
            }
        }
        else
        {
            type = EType.none;
        }

        return type == EType.tap;
    }
}
