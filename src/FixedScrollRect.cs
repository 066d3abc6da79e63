/*
 * A ScrollRect that settles on evenly spaced snap points per axis and tracks the index of the
 * current point on each axis. OnIntValueChanged fires whenever either index changes. When a drag
 * ends, one coroutine per axis picks a target point and steps the position toward it on each fixed
 * update. On the horizontal axis, if the nearest point has not changed, the motion over one fixed
 * update can push the target to a neighbouring point. The vertical coroutine first waits for
 * inertia to settle. Starting a drag stops both coroutines, and SetPosition jumps straight to a
 * given pair of indexes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

[AddComponentMenu("UI/Fixed Scroll Rect"),
    RequireComponent(typeof(RectTransform)),
    ExecuteInEditMode,
    SelectionBase]
public class FixedScrollRect : ScrollRect
{
    /// <summary>
    /// Point i sits at normalized position i/(steps-1), so 3 steps give 0, 0.5 and 1; with 1 step
    /// the axis never snaps.
    /// </summary>
    [Tooltip("Количество горизонтальных шагов"), SerializeField]
    private int horizontalSteps = 1;
    [Tooltip("Количество вертикальных шагов"), SerializeField]
    private int verticalSteps = 1;
    /// <summary>
    /// Change in horizontal position over one fixed update that must be exceeded to carry the
    /// target on to the next or previous point.
    /// </summary>
    [SerializeField]
    float minHorizontalSpeed;
    [SerializeField]
    float minVerticalSpeed;
    /// <summary>
    /// Per fixed update the position moves by Speed divided by the step count of that axis.
    /// </summary>
    [Tooltip("Скорость возврата к фиксированному положению"), SerializeField]
    private float Speed = 0.1f;
    [SerializeField, Tooltip("Промежутов между обновлением позиции")]
    private float Time = 0.02f;

    /// <summary>
    /// Receives the current horizontal and vertical indexes, in that order.
    /// </summary>
    public event System.Action<int, int> OnIntValueChanged;

    int currHorizontalStep;
    int currVerticalStep;

    public int HorizontalSteps
    {
        get { return horizontalSteps; }
    }

    public int VerticalSteps
    {
        get { return verticalSteps; }
    }

    public int CurrHorizontalStep
    {
        get { return currHorizontalStep; }
        // Raises the event only on a real change; SetPosition can raise it twice, once per axis.
        protected set
        {
            if (currHorizontalStep == value)
            {
                return;
            }
            currHorizontalStep = value;

            if (OnIntValueChanged != null)
            {
                OnIntValueChanged(CurrHorizontalStep, CurrVerticalStep);
            }
        }
    }

    public int CurrVerticalStep
    {
        get { return currVerticalStep; }
        protected set
        {
            if (currVerticalStep == value)
            {
                return;
            }
            currVerticalStep = value;

            if (OnIntValueChanged != null)
            {
                OnIntValueChanged(CurrHorizontalStep, CurrVerticalStep);
            }
        }
    }

    public float nextHorizontalStep;

    public void SetPosition(int horizontal, int vertical)
    {
        if (horizontal < HorizontalSteps)
        {
            CurrHorizontalStep = horizontal;
            // Snaps at once by using a step of 1. A single step has no other position, so it stays.
            if (HorizontalSteps > 1)
            {
                // For example, with 5 steps, index 2 targets 2/4 = 0.5.
                SetHorizontalPosition(CurrHorizontalStep / (HorizontalSteps - 1f), 1f);
            }
        }

        if (vertical < VerticalSteps)
        {
            CurrVerticalStep = vertical;
            if (VerticalSteps > 1)
            {
                SetVerticalPosition(CurrVerticalStep / (VerticalSteps - 1f), 1f);
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Snapping also runs once at load, so the content starts on a snap point.
        StartCoroutine("GoToNearestHorizontalPosition");
        StartCoroutine("GoToNearestVerticalPosition");
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        // Inertia may still be moving the content here; the horizontal coroutine reads that motion
        // as its speed.
        StartCoroutine("GoToNearestHorizontalPosition");
        StartCoroutine("GoToNearestVerticalPosition");
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);

        // Stops both snapping coroutines so they do not move the content against the drag.
        StopAllCoroutines();
    }

    IEnumerator GoToNearestHorizontalPosition()
    {
        if (HorizontalSteps > 1)
        {
            // The radius is half the spacing: with 3 steps, spacing 0.5 and radius 0.25, position
            // 0.6 matches index 1. If no index is strictly within the radius, the target stays 1
            // and the index is unchanged.
            float radius = 0.5f / (HorizontalSteps - 1);
            float value = 1f;
            // The index held before the search, used to tell whether the nearest point changed.
            int currHorStep = CurrHorizontalStep;

            for (int i = 0; i < HorizontalSteps; i++)
            {
                float nextStep = i / (HorizontalSteps - 1f);
                if (Mathf.Abs(nextStep - horizontalNormalizedPosition) < radius)
                {
                    value = i / (HorizontalSteps - 1f);
                    CurrHorizontalStep = i;

                    break;
                }
            }

            float prev = horizontalNormalizedPosition;

            yield return new WaitForFixedUpdate();

            // Change in position over one fixed update, with sign giving direction.
            float speed = horizontalNormalizedPosition - prev;
            // Only when the nearest point is the one already held does motion decide the target:
            // on index 1 of 3, a speed of 0.02 against a minimum of 0.01 moves the target to index
            // 2, at position 1.
            if (currHorStep == CurrHorizontalStep)
            {
                if (speed > minHorizontalSpeed)
                {
                    CurrHorizontalStep = currHorStep + 1;
                }
                else if (speed < -minHorizontalSpeed)
                {
                    CurrHorizontalStep = currHorStep - 1;
                }
                else
                {
                    CurrHorizontalStep = currHorStep;
                }

                // Keeps a flick at either end inside 0..steps-1.
                CurrHorizontalStep = Mathf.Clamp(CurrHorizontalStep, 0, HorizontalSteps - 1);
                value = CurrHorizontalStep / (HorizontalSteps - 1f);
            }

            // With Speed 0.1 and 3 steps, each fixed update moves about 0.033 until the target is
            // reached.
            while (!SetHorizontalPosition(value, Speed / HorizontalSteps))
            {
                yield return new WaitForFixedUpdate();
            }
        }
    }

    IEnumerator GoToNearestVerticalPosition()
    {
        // Waits until the position changes by no more than 0.005 between fixed updates before
        // choosing a point, so inertia has nearly stopped.
        float prev = verticalNormalizedPosition;

        yield return new WaitForFixedUpdate();

        while (Mathf.Abs(verticalNormalizedPosition - prev) > 0.005f)
        {
            prev = verticalNormalizedPosition;
            yield return new WaitForFixedUpdate();
        }

        if (VerticalSteps > 1)
        {
            float radius = 0.5f / (VerticalSteps - 1);
            float value = 1f;

            for (int i = 0; i < VerticalSteps; i++)
            {
                float nextStep = i / (VerticalSteps - 1f);
                // Clamping makes an overscrolled position pick the end point. With <=, a position
                // exactly halfway between two points picks the lower index.
                if (Mathf.Abs(nextStep - Mathf.Clamp01(verticalNormalizedPosition)) <= radius)
                {
                    value = i / (VerticalSteps - 1f);
                    CurrVerticalStep = i;

                    break;
                }
            }

            while (!SetVerticalPosition(value, Speed / VerticalSteps))
            {
                yield return new WaitForFixedUpdate();
            }
        }
    }

    /// <summary>
    /// Moves one step toward value and returns true only once it passes value and is set to it. If
    /// the position already equals value, the else branch steps past and snaps back, returning true
    /// at once.
    /// </summary>
    bool SetHorizontalPosition(float value, float step)
    {
        if (horizontalNormalizedPosition > value)
        {
            horizontalNormalizedPosition -= step;
            if (horizontalNormalizedPosition < value)
            {
                horizontalNormalizedPosition = value;

                return true;
            }
        }
        else
        {
            horizontalNormalizedPosition += step;
            if (horizontalNormalizedPosition > value)
            {
                horizontalNormalizedPosition = value;

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same stepping rule as SetHorizontalPosition, applied to the vertical position.
    /// </summary>
    bool SetVerticalPosition(float value, float step)
    {
        if (verticalNormalizedPosition > value)
        {
            verticalNormalizedPosition -= step;
            if (verticalNormalizedPosition < value)
            {
                verticalNormalizedPosition = value;

                return true;
            }
        }
        else
        {
            verticalNormalizedPosition += step;
            if (verticalNormalizedPosition > value)
            {
                verticalNormalizedPosition = value;

                return true;
            }
        }

        return false;
    }
}
