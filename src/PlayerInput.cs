/*
 * Turns press, drag and release on this sprite into aiming events: a drag measures the pointer's
 * distance from this object between a minimum and maximum radius and reports it as a 0 to 1
 * percent with a direction. Radii are converted to world units whenever the camera's orthographic
 * size changes, and player state decides whether aiming is allowed or cancelled.
 */
using System;
using UnityEngine;

public class PlayerInput : SpriteBase
{
    [SerializeField]
    private PlayerBase player;

    [SerializeField]
    [Tooltip("Тип изменения радиуса")]
    private SpriteScale _spriteScale;

    [SerializeField]
    [Tooltip("Размер чувствительной области прицеливания")]
    private float _scale = 1;
    [SerializeField]
    [Tooltip("Минмальный радиус прицеливания")]
    private float _minRadius = 3;
    [SerializeField]
    [Tooltip("Максимальный радиус прицеливания")]
    private float _maxRadius = 5;
    [SerializeField]
    [Tooltip("Всегда сохранять положение в центре экрана")]
    private bool _isUseInTheCenter;
    [SerializeField]
    [Tooltip("Параматеры при сохранение положения")]
    private float _xPercent;
    [SerializeField]
    [Tooltip("Параматеры при сохранение положения")]
    private float _yPercent;

    /// <summary>
    /// World-unit radii derived from _minRadius and _maxRadius by OrthographicSizeHandler; the
    /// Targeting math uses only these.
    /// </summary>
    private float MinRadius;
    private float MaxRadius;

    private float percent;
    private float length;
    private Vector3 direction;

    private bool isActive = true;
    private bool isTargeting;

    public event Action StartTargetingAction;
    public event Action<float, Vector3> TargetingAction;
    public event Action<float, Vector3> FinishTargetingAction;
    public event Action BreakTargetingAction;

    public event Action<Vector3, Vector3> ArrowAction;

    private Vector3 cameraPosition = Vector3.zero;

    protected override void OnDown()
    {
        base.OnDown();
        StartTargeting();
    }

    protected override void OnUp()
    {
        base.OnUp();
        FinishTargeting();
    }

    protected override void OnDrag()
    {
        base.OnDrag();
        Targeting();
    }

    /// <summary>
    /// OnUp and OnUpAsButton both finish targeting; the isTargeting guard makes the second call do
    /// nothing, so the finish event fires once per press.
    /// </summary>
    protected override void OnUpAsButton()
    {
        base.OnUpAsButton();
        FinishTargeting();
    }

    private void Awake()
    {
        // Awake runs before OnEnable, so custom values are in place when the radii are first
        // computed there.
        if (CustomSettings.setting.UseCustomSetting)
        {
            UpdateSettings(CustomSettings.setting);
        }
    }

    private void OnEnable()
    {
        ScreenEvent.OrthographicSizeAction += OrthographicSizeHandler;

        player._StateAction += StateHandler;

        // Computes radii and scale right away instead of waiting for the first size-change event.
        OrthographicSizeHandler(Camera.main.orthographicSize);
    }

    private void OnDisable()
    {
        ScreenEvent.OrthographicSizeAction -= OrthographicSizeHandler;

        player._StateAction -= StateHandler;
    }

    private void StartTargeting()
    {
        if (isActive)
        {
            isTargeting = true;

            if (StartTargetingAction != null) StartTargetingAction();
        }
    }

    private void Targeting()
    {
        if (isActive && isTargeting)
        {
            direction = OnMouseEvents.MouseWorldPosition3D - transform.position;
            direction.z = 0;
            // Example with radii 3 and 5: distance 4 gives length 1 and percent 0.5; distance 7 is
            // clamped to length 2, percent 1; distance 2 gives -1 and the zero branch. When
            // MaxRadius is not above MinRadius, length never exceeds 0, so the division is not
            // reached.
            length = Mathf.Min(direction.magnitude, MaxRadius) - MinRadius;

            if (length > 0)
            {
                percent = length / (MaxRadius - MinRadius);

                direction = direction.normalized;

                // Arrow points are offsets from this object, starting at the inner radius and
                // ending at the radius matching percent.
                if (ArrowAction != null) ArrowAction(direction * MinRadius, direction * (MinRadius + percent * (MaxRadius - MinRadius)));

                if (TargetingAction != null) TargetingAction(percent, direction);
            }
            else
            {
                percent = 0;

                if (ArrowAction != null) ArrowAction(Vector3.zero, Vector3.zero);

                if (TargetingAction != null) TargetingAction(0, Vector3.zero);
            }
        }
    }

    private void FinishTargeting()
    {
        if (isActive && isTargeting)
        {
            isTargeting = false;

            // Reports the values from the last drag, not the release position.
            if (FinishTargetingAction != null) FinishTargetingAction(percent, direction);

            percent = length = 0;
            direction = Vector3.zero;
        }
    }

    private void Update()
    {
        if (_isUseInTheCenter)
        {
            // _xPercent and _yPercent are fractions of screen size; 0.5 and 0.5 place the object
            // at the screen centre.
            cameraPosition = Camera.main.ScreenToWorldPoint(
                new Vector3(Screen.width * _xPercent, Screen.height * _yPercent, 0));

            cameraPosition.z = 0;

            transform.position = cameraPosition;
        }
    }

    private void StateHandler(PlayerState prev, PlayerState curr)
    {
        // Leaving these states cancels an aim in progress by reporting zero percent and a zero
        // direction.
        if (curr == PlayerState.Basic || curr == PlayerState.PowerTargeting || curr == PlayerState.Targeting)
        {
            isActive = true;
        }
        else
        {
            isActive = false;
            if (isTargeting)
            {
                if (FinishTargetingAction != null) FinishTargetingAction(0, Vector3.zero);
                isTargeting = false;
                percent = length = 0;
                direction = Vector3.zero;
            }
        }

        if (curr == PlayerState.Winner)
        {
            // Deactivating triggers OnDisable, which unsubscribes from both events.
            gameObject.SetActive(false);
        }
    }

    private void OrthographicSizeHandler(float orthographisSize)
    {
        float scale = 0;

        switch (_spriteScale)
        {

            // Pixel treats the inspector values as pixels, ScreenRelative as fractions of screen
            // width (0.1 on a 1080-pixel-wide screen becomes 108 before conversion), and World
            // uses them unchanged.
            case SpriteScale.Pixel:
                MinRadius = Help.ScreenToWorld(_minRadius);
                MaxRadius = Help.ScreenToWorld(_maxRadius);
                scale = Help.ScreenToWorld(_scale);
                break;

            case SpriteScale.ScreenRelative:
                MinRadius = Help.ScreenToWorld(_minRadius * Screen.width);
                MaxRadius = Help.ScreenToWorld(_maxRadius * Screen.width);
                scale = Help.ScreenToWorld(_scale * Screen.width);
                break;

            case SpriteScale.World:
                MinRadius = _minRadius;
                MaxRadius = _maxRadius;
                scale = _scale;
                break;
        }

        // Any _spriteScale value outside these cases leaves the radii unchanged and scale at 0.
        gameObject.transform.localScale = new Vector3(scale, scale, 1);
    }

    private void UpdateSettings(CustomSettings settings)
    {
        this._scale = settings._scale;
        this._minRadius = settings._minRadius;
        this._maxRadius = settings._maxRadius;
    }
}
