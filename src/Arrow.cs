/*
 * Draws a three-point LineRenderer arrow that follows targeting events from a PlayerInput. The
 * line is shown when targeting starts, reshaped on each arrow event, and hidden and collapsed to
 * the origin when targeting finishes. Subscriptions exist only between enable and disable.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class Arrow : MonoBehaviour
{
    [SerializeField]
    float zPosition = -1f; //просто позиция линии в 3д, должна быть вне охвата камеры, иначе невидна

    [SerializeField]
    float endRadius = 1f;

    [SerializeField]
    PlayerInput _input;

    [SerializeField]
    float _width;

    LineRenderer line;
    [SerializeField]
    bool setZeroPosition;


    void OnEnable()
    {
        line = GetComponent<LineRenderer>();

        _input.StartTargetingAction += StartTargetingHandler;
        _input.FinishTargetingAction += FinishTargetingHandler;
        _input.ArrowAction += ArrowHandler;
    }

    void OnDisable()
    {
        _input.StartTargetingAction -= StartTargetingHandler;
        _input.FinishTargetingAction -= FinishTargetingHandler;
        _input.ArrowAction -= ArrowHandler;
    }

    void ArrowHandler(Vector3 from, Vector3 to)
    {
        from.z = 0f;
        to.z = 0f;

        
        // The arrowhead offset has to's direction and a length capped at endRadius, measured with
        // z zeroed; e.g. to=(3,4) with endRadius 1 gives (0.6,0.8), so point 1 sits one unit back
        // from the tip.
        Vector3 end = to.normalized * (to.magnitude > endRadius ? endRadius : to.magnitude);

        from.z = zPosition;
        to.z = zPosition;

        // Point 0 is moved only when setZeroPosition is set; otherwise it keeps whatever position
        // the LineRenderer already holds.
        if (setZeroPosition)
        {
            line.SetPosition(0, from);
        }

        line.SetPosition(1, to - end);
        line.SetPosition(2, to);
    }

    void StartTargetingHandler()
    {
        line.enabled = true;
    }

    void FinishTargetingHandler(float percent, Vector3 direction)
    {
        line.enabled = false;
        // With zero inputs the head offset is zero, so points 1 and 2 both collapse to
        // (0,0,zPosition).
        ArrowHandler(Vector3.zero, Vector3.zero);
    }

    void BreakTargetingHandler()
    {
        line.enabled = false;
        ArrowHandler(Vector3.zero, Vector3.zero);
    }
}
