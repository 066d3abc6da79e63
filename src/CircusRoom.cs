/*
 * Sets the frame rate and swaps wall colliders' physics materials for two runtime-created ones. It
 * applies gravity and bounciness from SettingInfo now and whenever SettingInfo signals an update.
 * Once the camera is available, it recomputes the shared screen size and zoom limits in world
 * units. Awake runs before OnEnable, so the materials exist before the first settings pass, which
 * finds the wall colliders by reference to those two instances.
 */
using UnityEngine;



internal class CircusRoom : MonoBehaviour
{
    /// <summary>
    /// These are defaults until Start reads the main camera; ZoomMin is the full height and ZoomMax
    /// a twentieth of it, e.g. 12.8 and 0.64.
    /// </summary>
    internal static float ScreenHeight = 12.8f;
    internal static float ScreenWidth = 7.2f;
    internal static float ZoomMin = ScreenHeight;
    internal static float ZoomMax = ScreenHeight / 20;

    internal static float ArrowWidth = 0.8f; //Ширина патронов

    #region PROPERTIES
    /// <summary>
    /// Нажата ли мышь?
    /// </summary>
    internal bool IsMousePressed { get; private set; }
    /// <summary>
    /// В скрине координаты 
    /// </summary>
    internal Vector2 MouseScreenPosition { get; private set; }
    /// <summary>
    /// В локальных координатах, связанных с миром
    /// </summary>
    internal Vector2 MouseWorldPosition { get; set; }
    #endregion

    internal PhysicsMaterial2D _topWallMaterial; // Нужно для ApplyGameProperties(). Трение.
    internal PhysicsMaterial2D _bottomWallMaterial; // Нужно для ApplyGameProperties(). Продолжение траектории.


    void ApplyGameProperties(bool applyBounces)
    {
        // Only y comes from settings, negated so that a positive setting pulls downward; x is kept
        // as it was.
        Physics2D.gravity = new Vector2(Physics2D.gravity.x, -SettingInfo.i.gravity);

        if (!applyBounces) return;

        _topWallMaterial.bounciness = SettingInfo.i.topBounce; //Задано сверху

        _bottomWallMaterial.bounciness = SettingInfo.i.bottomBounce; //Задано снизу

        // перепроверяем материалы для стен. колизии, чтобы применились bounce:
        GameObject[] gos = FindObjectsOfType<GameObject>();
        foreach (GameObject go in gos)
        {
            BoxCollider2D collider = go.GetComponent<BoxCollider2D>();
            if (collider != null)
            {
                // Toggling the collider off and on makes the changed bounciness take effect.
                // Matching is by instance, so only colliders that Awake reassigned are refreshed.
                if (collider.sharedMaterial == _topWallMaterial || collider.sharedMaterial == _bottomWallMaterial)
                {
                    collider.enabled = false;
                    collider.enabled = true;
                }
            }
        }

    }


    //************************************************
    #region CYCLE

    void UpdateSettings() { ApplyGameProperties(true); }

    void OnEnable()
    {
        SettingInfo.Update += UpdateSettings;
        // Settings are applied immediately as well as on later updates; this relies on Awake
        // having already created both materials.
        UpdateSettings();
    }
    void OnDisable()
    {
        SettingInfo.Update -= UpdateSettings;
    }
    void Awake()
    {

        Application.targetFrameRate = 80; //Setting 80 FPS

        IsMousePressed = false;


        _topWallMaterial = new PhysicsMaterial2D();
        _topWallMaterial.friction = 100f;
        _topWallMaterial.bounciness = 0;

        _bottomWallMaterial = new PhysicsMaterial2D();
        _bottomWallMaterial.friction = 0;
        _bottomWallMaterial.bounciness = 1;

        GameObject[] gos = FindObjectsOfType<GameObject>();
        foreach (GameObject go in gos)
        {
            BoxCollider2D collider = go.GetComponent<BoxCollider2D>();
            if (collider != null)
            {
                if (collider.sharedMaterial != null)
                {
                    // Matching is by material name; colliders with any other material, or with
                    // none, keep what they have.
                    switch (collider.sharedMaterial.name)
                    {
                        case "Bounce":
                            collider.sharedMaterial = _bottomWallMaterial;
                            break;
                        case "StrongFriction":
                            collider.sharedMaterial = _topWallMaterial;
                            break;
                    }
                }
            }
        }
    }

    void Start()
    {
        //Задаем расширения поля в мировых координатах и зум камеры
        ScreenHeight = Camera.main.orthographicSize * 2; //Высота
        // For example, orthographicSize 6.4 and aspect 0.5625 give height 12.8 and width 7.2.
        ScreenWidth = ScreenHeight * Camera.main.aspect; //Ширина

        ZoomMin = ScreenHeight;
        ZoomMax = ScreenHeight / 20;
    }


    #endregion
}
