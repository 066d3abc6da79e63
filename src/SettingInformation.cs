/*
 * Serializable gameplay tuning profile that SettingInfo loads and saves as XML. The field
 * initializers are the values a profile gets when it is created new. Fields without an initializer
 * start at 0, false or null.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

[Serializable]
public class SettingInformation
{ 
	public float minProgressPercent;

	public float topBounce;

	public bool useTapFly;

	public string name;

	public bool twoFingerToObserve;

	/// <summary>
	/// Together with lifeRegenerateTime, this sets the life limit and the regeneration interval
	/// that a new profile starts with.
	/// </summary>
	public int maxLifeCount = 5;

	public int lifeRegenerateTime = 180;

	public float zoomMin = 5.5f;

	public float zoomMax = 10f;

	public float maxProgressPercent = 2;

	public float CameraSpeedToFollowTargeting = 0.01f;

	public float CameraRadiusToBorder = 1f;

	public float CameraSafeRadiusForTargeting = 1f;

	public float maxBallSpeed = 4f;

	public float ballMass = 1;

	public float gameSpeed = 1f;

	public float bottomBounce = 0.7f;

	public float maxTargetArrowLength = 2f;

	public float maxTargetLineLength = 50f;

	public bool hideTargetLine = true;

	public bool launchFromFloor = true;

	public float tapActionRadius = 7.2f;

	public float elasticStartRadius = 0.9f;

	public float gravity = 9;

	public bool useElastic = true;

	public bool followPlayer = true;

	public float viscosity = 0.3f;

	public bool useCircleShapeForRaycast = true;

	public bool showRaycastPoint = true;

	public float characterRadius = 0.4f;

	public float inputSmoothTime = 90;

	public float inputSmoothRadius = 0.1f;

	public bool usingRicoshet = true;
}
