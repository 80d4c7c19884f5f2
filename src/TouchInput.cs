/*
 * Offers a static helper that summarises how far touches moved this frame.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class TouchInput : MonoBehaviour
{
    
    public TouchInput() {
    }
    
    public static Vector2 getHighestDelta() {
        float dX = 0;
        float dY = 0;
        int count = Input.touchCount;
        for (int i = 0; (i < count); i ++) {
            Touch touch = Input.GetTouch(i);
            if ((touch.phase == TouchPhase.Moved)) {
                // Each axis keeps the signed delta with the largest magnitude, possibly from
                // different touches: moves of (3,-8) and (-5,2) give (-5,-8), and no moving touch
                // gives zero.
                if ((Mathf.Abs(touch.deltaPosition.x) > Mathf.Abs(dX))) {
                    dX = touch.deltaPosition.x;
                }
                if ((Mathf.Abs(touch.deltaPosition.y) > Mathf.Abs(dY))) {
                    dY = touch.deltaPosition.y;
                }
            }
        }
        return new Vector2(dX, dY);
    }
    
    public virtual void Main() {
    }
}
