using System.Collections.Generic;
using System.Diagnostics;
using Sytatro;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Sytatro
{
    /// <summary>
    /// Moves Body along a Catmull-Rom curve through the points, waiting at each one, and repeats
    /// every _fullFlyTime.
    /// </summary>
    [ExecuteInEditMode]
    public class Mover : XBehaviour
    {
        // траектории перемещения объектов
        internal enum Trajectory
        {
            None,
            Ellipse,
            Curve
        }

        [SerializeField] private Trajectory _trajectory = Trajectory.None;

        [SerializeField] private List<MoverCurvePoint> _curvePoints = new List<MoverCurvePoint>();
        [SerializeField] private bool _loop = true;

        public Rigidbody2D Body;
        // координаты начала кривой
        private Vector3 _curveStartPosition;
        // время, затраченное на полный полет
        private float _fullFlyTime;

        private float CalculateWaitTime()
        {
            float result = 0;
            for (int i = 0; i < _curvePoints.Count; i++)
            {
                result += _curvePoints[i].WaitTime;
            }
            return result;
        }

        private float CalculateFullTime()
        {
            float result = 0f;
            for (int i = 0; i < _curvePoints.Count; i++)
            {
                // Each point adds its wait and its reach time, the travel time to it from the point
                // before. Times of (1+2) and (0+3) give a loop of 6 seconds.
                result += _curvePoints[i].ReachTime + _curvePoints[i].WaitTime;
            }

            return result;
        }

        public float FullFlyTime
        {
            get { return _fullFlyTime; }
        }

        public bool MovingIfDisable = true;
        private bool enabled;
        public float deltaTimeWhileDisable;
        public float lastTimeDisabled;

        void Awake()
        {
        }

        void OnEnable()
        {
            enabled = true;
            if (!MovingIfDisable)
            {
                // While MovingIfDisable is false, the time spent disabled is taken off, so the
                // path continues from where it stopped.
                deltaTimeWhileDisable += Time.timeSinceLevelLoad - lastTimeDisabled;
            }
        }

        void OnDisable()
        {
            enabled = false;
            if (!MovingIfDisable)
            {
                lastTimeDisabled = Time.timeSinceLevelLoad;
            }
        }

        // Use this for initialization
        void Start()
        {
            // The start position and the loop length are fixed here; later changes to the
            // transform or to the points are not picked up.
            _curveStartPosition = CachedTransform.position;
            _fullFlyTime = CalculateFullTime();
        }

        // Update is called once per frame
        void Update()
        {
        }

        public float startTime;
        public float percent;
        public float time;
        public float loopsCount;
        public float reachTime;
        public bool wait;
        public Vector3 newPosition;

        void FixedUpdate()
        {
            // At least 2 points are needed. _fullFlyTime must be above 0, or the division below
            // gives NaN.
            if (Application.isPlaying && enabled && _curvePoints.Count > 1)
            {
                time = Time.timeSinceLevelLoad - deltaTimeWhileDisable;
                // Folds the level time into a single loop. With a loop of 6, time 14 gives 2 loops
                // and leaves 2.
                loopsCount = Mathf.Floor(time/_fullFlyTime);
                time -= loopsCount*_fullFlyTime;
                reachTime = time;
                // определим номер текущего отрезка
                int index = 0;
                wait = false;
                for (;
                    index < _curvePoints.Count;
                    index++)
                {
                    // First the wait at this point, then the travel time to the next one, which is
                    // the next point's reach time. With a loop of (1+2),(0+3), time 2 waits at 0
                    // for 1 second and then is 1 second into the segment toward point 1.
                    if (time < _curvePoints[index].WaitTime)
                    {
                        // на вэйте
                        wait = true;
                        Body.velocity = Vector2.zero;
                        break;
                    }
                    else
                    {
                        time -= _curvePoints[index].WaitTime;
                    }

                    // тогда со исчерпало время этого отрезка
                    // переходим к следующему
                    var nextIndex = (index + 1)%_curvePoints.Count;
                    // reachTime is the length of the segment that was found; a ReachTime of 0
                    // would make the percent below divide by zero.
                    reachTime = _curvePoints[nextIndex].ReachTime;
                    if (time < _curvePoints[nextIndex].ReachTime)
                    {
                        // на следующем ищем
                        break;
                    }
                    else
                    {
                        time -= reachTime;
                    }
                }

                if (!wait)
                {
                    // The fraction of the way from point index to the next one, from 0 to 1.
                    percent = time/reachTime;

                    // теперь выясним прогресс времени внутри этого отрезка (унутрях)
                    // и по нему найдем координаты точки на кривой
                    newPosition = CatmullRom.Subdivide(_curveStartPosition, _curvePoints, MoverCurvePoint.GetPosition,
                        index, percent, _loop);
                    Body.MovePosition(newPosition);
                }

            }
        }
    }

    [System.Serializable]
    public class MoverCurvePoint
    {
        // точка кривой
        [SerializeField] private float _waitTime = 0f;
        [SerializeField] private Vector2 _position = Vector2.zero;
        [SerializeField] private float _reachTime = 1f;

        public MoverCurvePoint()
        {
        }

        public MoverCurvePoint(Vector2 position)
        {
            _position = position;
        }

        public float ReachTime
        {
            get { return _reachTime; }
        }

        public float WaitTime
        {
            get { return _waitTime; }
        }

        /// <summary>
        /// Used as the selector that the curve helper uses to read a point's position.
        /// </summary>
        public static Vector2 GetPosition(MoverCurvePoint curvePoint)
        {
            return curvePoint._position;
        }
    }
}
