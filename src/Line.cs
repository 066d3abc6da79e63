using UnityEngine;

/// <summary>
/// A segment given by two points in this object's local space; the positions are in world space.
/// </summary>
public class Line : MonoBehaviour
{
    [SerializeField]
    private Vector3 _start;

    [SerializeField]
    private Vector3 _finish;

    public Vector3 StartPosition
    {
        get { return transform.TransformPoint(_start); }
    }

    public Vector3 FinishPosition
    {
        get { return transform.TransformPoint(_finish); }
    }
}
