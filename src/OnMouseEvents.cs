using UnityEngine;

/// <summary>
/// The pointer in world space. The delta is measured between drag events, from the press onward.
/// </summary>
public static class OnMouseEvents
{
    private static Vector3 lastPosition;

    public static Vector3 MouseWorldPosition3D
    {
        get { return Camera.main.ScreenToWorldPoint(Input.mousePosition); }
    }

    public static Vector3 MouseWorldDelta3D { get; private set; }

    internal static void Press()
    {
        lastPosition = MouseWorldPosition3D;
        MouseWorldDelta3D = Vector3.zero;
    }

    internal static void Drag()
    {
        Vector3 position = MouseWorldPosition3D;
        MouseWorldDelta3D = position - lastPosition;
        lastPosition = position;
    }
}
