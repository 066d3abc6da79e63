using System;

/// <summary>
/// Tuning set in the custom settings panel, saved as XML under persistentDataPath. The ball and
/// PlayerInput use it only when UseCustomSetting is on; the defaults are the values they use
/// otherwise. Fields, because the panel passes them by ref.
/// </summary>
[Serializable]
public class CustomSettings
{
    private const string FileName = "customSettings";

    public static CustomSettings setting = Load();

    public bool UseCustomSetting;

    // Ball: launch speed = min(percent, maxTargetingPercent) * maxJumpPower; at rest after its
    // squared speed stays at or below maxPlayerSpeedForTargetSqrt for StayTimeToStatic seconds.
    public float maxJumpPower = 4f;
    public float maxTargetingPercent = 1f;
    public float maxPlayerSpeedForTargetSqrt = 0.01f;
    public float StayTimeToStatic = 0.5f;
    public float maxTimeStaying;
    public float timeToSendWinAction = 1f;
    public float timeToSendFailAction;

    // Camera (follow/zoom values as in SettingInformation's defaults).
    public float followTargetingScreenRadius = 1f;
    public float rollSensetivity;
    public float maxZoom = 10f;
    public float minZoom = 5.5f;
    public float _maxZoomInStartSpeed;
    public float _targetZoomInStart;
    public float _waitingTimeInStart;
    public float _timeWaitForReturn;
    public bool isRoll;
    public bool isReturnToPlayer;
    public bool isZoom;
    public bool _useMaxZoomInStart;
    public bool followPlayerComp_isFollow = true;
    public bool followPlayerComp_inWorldSpace;
    public float followPlayerComp_radius = 1f;
    public float followPlayerComp_speed = 0.01f;
    public bool followTouchComp_isFollow;
    public bool followTouchComp_inWorldSpace;
    public float followTouchComp_radius;
    public float followTouchComp_speed;

    // PlayerInput's aiming ring.
    public float _scale = 1f;
    public float _minRadius = 3f;
    public float _maxRadius = 5f;
    public bool _useRelativeToScreen;

    public static void Save()
    {
        Help.SaveClass(setting, FileName, FileType.xml, FilePathType.persistantDataPath);
    }

    private static CustomSettings Load()
    {
        return Help.LoadClass<CustomSettings>(FileName, FileType.xml) ?? new CustomSettings();
    }
}
