/*
 * Supplies the touch that drives promo input: the first active touch when any finger is down,
 * otherwise a default Touch struct with all fields zero, so callers always receive a value.
 */
using UnityEngine;

namespace Promo
{
    public class InputProcessorTouch
    {
        public Touch GetTouch()
        {
            float z = Mathf.Clamp(-(Input.acceleration.x * ZTabletSensitivity), -1.0f, 1.0f);

            Touch touch;
            if (Input.touchCount > 0)
            {
                touch = Input.GetTouch(0);
            }
            else
            {
                touch = mEmptyTouch;
            }

            return touch;
        }

        const float ZTabletSensitivity = 5.0f;

        private Vector2 mTouchInitialPosition;
        private bool    mInputClickDown = false;
        private Vector2 mLastTouchPosition;
        private bool mTouchConsumed = true;
        readonly Touch mEmptyTouch = new Touch();
    }
}
