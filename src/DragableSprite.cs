/*
 * On each drag reported by SpriteBase, it either moves the target transform by the mouse's world
 * delta or turns the target's right axis toward the opposite of the mouse direction. Rotation can
 * optionally be limited to a cone around a set angle.
 */
using UnityEngine;

public class DragableSprite : SpriteBase 
{
    [SerializeField]
    _Type Type = _Type.Move;

    [SerializeField]
    Transform targetTransform;

    [Header("Параметры для Rotate")]
    [SerializeField]
    bool _rotateUseLimit;
    [SerializeField]
    float _rotateMidAngle;
    [SerializeField]
    float _rotateMidDeltaAngle;
    [SerializeField]
    float _rotateSpeed;
    Vector3 _midAngle;

    //Выровнять по Х или Y
    [SerializeField]
    float _xAxisScale;
    [SerializeField]
    float _yAxisScale;

    float angle;

    void Awake ()
    {
        if (targetTransform == null) targetTransform = gameObject.transform;
        // This is the unit vector of the middle angle in the XY plane; e.g. 90 degrees gives
        // (0,1,0).
        _midAngle = new Vector3(Mathf.Cos(Mathf.Deg2Rad * _rotateMidAngle), Mathf.Sin(Mathf.Deg2Rad * _rotateMidAngle));
    }


    protected override void OnDrag()
    {
        base.OnDrag();

        if (Type == _Type.Rotate)
        {
            Vector3 target = OnMouseEvents.MouseWorldPosition3D - targetTransform.position;
            // The axis scales weight the direction; a scale of 0 discards that axis entirely.
            target.x *= _xAxisScale;
            target.y *= _yAxisScale;
            target.z = 0f;

            // Right moves toward -target by at most _rotateSpeed per drag call. With the limit on,
            // any step more than _rotateMidDeltaAngle degrees from the middle direction is
            // dropped, not clamped.
            Vector3 restul = Vector3.MoveTowards(targetTransform.right, -target, _rotateSpeed);
            if (_rotateUseLimit && Vector2.Angle(restul, _midAngle) > _rotateMidDeltaAngle) return;
            targetTransform.right = restul;
        }

        else
        {
            targetTransform.transform.position += OnMouseEvents.MouseWorldDelta3D;
        }


    }


    enum _Type
    {
        Rotate,
        Move
    }
}
