/*
 * Detects swipes from touch and left mouse input and reports them through four direction
 * callbacks. Each frame Update copies all touches and then one entry made from the mouse into a
 * list, but only the first entry is examined. Began stores the start point; Ended compares the end
 * with that start separately on each axis. Right or Left fires when the horizontal distance
 * exceeds _minSwipeDistX, and Up or Down fires when the vertical distance exceeds _minSwipeDistY,
 * so a diagonal swipe can fire one of each. The callbacks live on the singleton instance and are
 * reached through static properties.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// スワイプ検出
    /// </summary>
    public class SwipeDetector : SingletonBase<SwipeDetector>
    {
        public delegate void Callback(SwipeInfo info);

        public struct SwipeInfo
        {
            public Vector2 startPos;
            public Vector2 endPos;
        }

        /// <summary>
        /// Gives touches and mouse input one shape; mouse entries leave fingerID at its default 0.
        /// </summary>
        private struct work_touch_t
        {
            public TouchPhase phase;
            public int fingerID;
            public Vector2 position;

            public work_touch_t(Touch touch)
            {
                phase = touch.phase;
                fingerID = touch.fingerId;
                position = touch.position;
            }
        }

        /// <summary>
        /// Lower bound that Start applies to both inspector distances.
        /// </summary>
        public static readonly float MIN_DISTANCE = 50.0f;

        [SerializeField]
        private float _minSwipeDistX;
        [SerializeField]
        private float _minSwipeDistY;

        /// <summary>
        /// Scratch values used only within one Update; _startPos persists across frames until the
        /// next Began.
        /// </summary>
        private float _swipeDistX;
        private float _swipeDistY;
        private float _signValueX;
        private float _signValueY;

        private Vector2 _startPos;
        private Vector2 _endPos;

        /// <summary>
        /// With no instance the getter returns null and the setter does nothing. Each direction
        /// holds one delegate, so += through the property combines handlers and = replaces them.
        /// </summary>
        public static Callback Right {
            get
            {
                SwipeDetector instance = SingletonBase<SwipeDetector>.Instance;

                if (instance != null)
                    return instance._right;

                return default(Callback);
            }
            set
            {
                SwipeDetector instance = SingletonBase<SwipeDetector>.Instance;

                if (instance != null)
                    instance._right = value;
            }
        }

        public static Callback Left {
            get
            {
                SwipeDetector instance = SingletonBase<SwipeDetector>.Instance;

                if (instance != null)
                    return instance._left;

                return default(Callback);
            }
            set
            {
                SwipeDetector instance = SingletonBase<SwipeDetector>.Instance;

                if (instance != null)
                    instance._left = value;
            }
        }

        public static Callback Up {
            get
            {
                SwipeDetector instance = SingletonBase<SwipeDetector>.Instance;

                if (instance != null)
                    return instance._up;

                return default(Callback);
            }
            set
            {
                SwipeDetector instance = SingletonBase<SwipeDetector>.Instance;

                if (instance != null)
                    instance._up = value;
            }
        }

        public static Callback Down {
            get
            {
                SwipeDetector instance = SingletonBase<SwipeDetector>.Instance;

                if (instance != null)
                    return instance._down;

                return default(Callback);
            }
            set
            {
                SwipeDetector instance = SingletonBase<SwipeDetector>.Instance;

                if (instance != null)
                    instance._down = value;
            }
        }

        Callback _right;
        Callback _left;
        Callback _up;
        Callback _down;

        protected override void OnSingletonAwake()
        {
        }

        protected override void OnSingletonDestroy()
        {
        }

        void Start()
        {
            // Values below 50 are raised to 50; for example an inspector value of 30 becomes 50,
            // while 80 stays 80.
            _minSwipeDistX = Mathf.Clamp(_minSwipeDistX, MIN_DISTANCE, float.MaxValue);
            _minSwipeDistY = Mathf.Clamp(_minSwipeDistY, MIN_DISTANCE, float.MaxValue);
        }

        void Update()
        {
            // A new list is built every frame, so no input carries over except _startPos.
            var work_touches = new List<work_touch_t>();

            if (Input.touchCount > 0)
            {
                foreach (Touch t in Input.touches)
                {
                    work_touches.Add(new work_touch_t(t));
                }
            }

            if(Input.GetMouseButtonDown(0))
            {
                // Touches are added first, so the mouse entry is examined only when there are no
                // touches.
                work_touches.Add(new work_touch_t {phase=TouchPhase.Began, position=Input.mousePosition});
            }
            else if(Input.GetMouseButton(0))
            {
                work_touches.Add(new work_touch_t {phase=TouchPhase.Moved, position=Input.mousePosition});
            }
            else if(Input.GetMouseButtonUp(0))
            {
                work_touches.Add(new work_touch_t {phase=TouchPhase.Ended, position=Input.mousePosition});
            }

            if (work_touches.Count > 0)
            {
                // Only the first entry counts, and only Began and Ended do anything; Moved,
                // Stationary and Canceled are ignored, so a cancelled touch never swipes.
                work_touch_t t = work_touches[0];

                switch (t.phase)
                {
                case TouchPhase.Began:
                    _startPos = t.position;
                    break;

                case TouchPhase.Ended:
                    // An Ended with no Began before it is measured from the previous start, which
                    // is the zero vector at first.
                    _endPos = t.position;

                    // The magnitude is the absolute x difference; for example a start at x 100 and
                    // an end at 180 give 80, which beats 50 and fires Right.
                    _swipeDistX = (new Vector3(_endPos.x, 0, 0) - new Vector3(_startPos.x, 0, 0)).magnitude;

                    if (_swipeDistX > _minSwipeDistX)
                    {
                        SwipeInfo info = new SwipeInfo();
                        info.startPos = _startPos;
                        info.endPos = _endPos;

                        // The sign is never zero here, since the distance has already exceeded the
                        // minimum.
                        _signValueX = Mathf.Sign(_endPos.x - _startPos.x);

                        if(_signValueX > 0)
                        {
                            if(Right != null)
                            {
                                Right(info);
                            }
                        }
                        else if(_signValueX < 0)
                        {
                            if(Left != null)
                            {
                                Left(info);
                            }
                        }
                    }

                    // The vertical test is independent of the horizontal one; for example
                    // (100,200) to (180,120) fires Right and then Down.
                    _swipeDistY = (new Vector3(0, _endPos.y, 0) - new Vector3(0, _startPos.y, 0)).magnitude;

                    if (_swipeDistY > _minSwipeDistY)
                    {
                        SwipeInfo info = new SwipeInfo();
                        info.startPos = _startPos;
                        info.endPos = _endPos;

                        // Screen y grows upward in Unity touch and mouse coordinates, so a
                        // positive sign means Up.
                        _signValueY = Mathf.Sign(_endPos.y - _startPos.y);

                        if(_signValueY > 0)
                        {
                            if(Up != null)
                            {
                                Up(info);
                            }
                        }
                        else if(_signValueY < 0)
                        {
                            if(Down != null)
                            {
                                Down(info);
                            }
                        }
                    }
                    break;
                }
            }

        }
    }
}
