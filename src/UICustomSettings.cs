/*
 * Editor panel for the static CustomSettings.setting. Enabling copies each bound field into its
 * Toggle or InputField. Disabling reads the controls back into the same object and saves it.
 * SetDefault replaces the setting with a new CustomSettings, saves it and refreshes the controls.
 * Set and Get make one UIHelp call per control and field pair, so the pairs in the two methods
 * must stay matched.
 */
using UnityEngine;
using UnityEngine.UI;


public class UICustomSettings : MonoBehaviour 
{

	/// <summary>
	/// Public controls assigned in the Inspector; each one bound in Set and Get pairs with the
	/// CustomSettings field of the same name.
	/// </summary>
	public Toggle UseCustomSetting;
	public InputField maxJumpPower;
	public InputField maxTargetingPercent;
	public InputField maxPlayerSpeedForTargetSqrt;
	public InputField StayTimeToStatic;
	public InputField maxTimeStaying;
	public InputField currTimeStaying;
	public InputField timeToSendWinAction;

	public InputField timeToSendFailAction;
	public InputField followTargetingScreenRadius;

	public InputField rollSensetivity;
	
	public InputField maxZoom;
	public InputField minZoom;
	public InputField _maxZoomInStartSpeed;
	public InputField  _targetZoomInStart;

	public InputField _waitingTimeInStart;

	public InputField _timeWaitForReturn;

	public Toggle isRoll;

	public Toggle isReturnToPlayer;

	public Toggle isZoom;

	public Toggle _useMaxZoomInStart;

	public Toggle followPlayerComp_isFollow;

	public Toggle followPlayerComp_inWorldSpace;

	public Toggle followTouchComp_isFollow;

	public Toggle followTouchComp_inWorldSpace;

	public InputField followPlayerComp_radius;
	public InputField followPlayerComp_speed;

	public InputField followTouchComp_radius;
	public InputField followTouchComp_speed;

	public InputField _scale;
	public InputField _minRadius;
	public InputField _maxRadius;

	public Toggle _useRelativeToScreen;
	

	void OnEnable ()
	{

		// Reads the shared static setting, so values changed or reset while the panel was hidden
		// appear here.
		Set (CustomSettings.setting);

	}

	void OnDisable ()
	{
		// The static field is passed by ref, so each control value is written straight into
		// CustomSettings.setting before Save stores it.
		Get (ref CustomSettings.setting);
		// Saving on every disable keeps edits when the panel closes, with no separate confirm
		// step.
		CustomSettings.Save();
	}
	/// <summary>
	/// Restores the values given by the CustomSettings constructor and saves them. The controls are
	/// refreshed here because OnDisable later writes the controls back. Without this refresh, the
	/// old control values would overwrite the defaults.
	/// </summary>
	public void SetDefault(){
		CustomSettings.setting = new CustomSettings ();
		CustomSettings.Save ();
		Set (CustomSettings.setting);
	}
	/// <summary>
	/// Pushes each setting field into its control with one UIHelp.Set call per pair.
	/// </summary>
	void Set (CustomSettings setting)
	{
		UIHelp.Set (UseCustomSetting, setting.UseCustomSetting);
		UIHelp.Set (maxJumpPower, setting.maxJumpPower);
		UIHelp.Set (maxTargetingPercent, setting.maxTargetingPercent);
		UIHelp.Set (maxPlayerSpeedForTargetSqrt, setting.maxPlayerSpeedForTargetSqrt);
		UIHelp.Set (maxTimeStaying, setting.maxTimeStaying);
		UIHelp.Set (StayTimeToStatic, setting.StayTimeToStatic);

		UIHelp.Set (timeToSendFailAction, setting.timeToSendFailAction);
		UIHelp.Set (timeToSendWinAction, setting.timeToSendWinAction);
		UIHelp.Set (followTargetingScreenRadius, setting.followTargetingScreenRadius);
		UIHelp.Set (rollSensetivity, setting.rollSensetivity);

		UIHelp.Set (maxZoom, setting.maxZoom);
		UIHelp.Set (minZoom, setting.minZoom);
		UIHelp.Set (_maxZoomInStartSpeed, setting._maxZoomInStartSpeed);
		UIHelp.Set (_targetZoomInStart, setting._targetZoomInStart);

		UIHelp.Set (_waitingTimeInStart, setting._waitingTimeInStart);

		UIHelp.Set (_timeWaitForReturn, setting._timeWaitForReturn);

		// Boolean settings are bound to Toggles, and the other settings to InputFields.
		UIHelp.Set (isRoll, setting.isRoll);
	
		UIHelp.Set (isReturnToPlayer, setting.isReturnToPlayer);
		
		UIHelp.Set (isZoom, setting.isZoom);
		
		UIHelp.Set (_useMaxZoomInStart, setting._useMaxZoomInStart);
		
		UIHelp.Set (_scale, setting._scale);
		UIHelp.Set (_maxRadius, setting._maxRadius);
		UIHelp.Set (_minRadius, setting._minRadius);
		UIHelp.Set (_useRelativeToScreen, setting._useRelativeToScreen);


		// The follow-player group binds an in-world-space flag, a follow flag, a radius and a
		// speed.
		UIHelp.Set (followPlayerComp_inWorldSpace, setting.followPlayerComp_inWorldSpace);
	
		UIHelp.Set (followPlayerComp_isFollow, setting.followPlayerComp_isFollow);
	
		UIHelp.Set (followPlayerComp_radius, setting.followPlayerComp_radius);
		UIHelp.Set (followPlayerComp_speed, setting.followPlayerComp_speed);

		// The follow-touch group binds the same four values as the follow-player group.
		UIHelp.Set (followTouchComp_inWorldSpace, setting.followTouchComp_inWorldSpace);
		
		UIHelp.Set (followTouchComp_isFollow, setting.followTouchComp_isFollow);
		
		UIHelp.Set (followTouchComp_radius, setting.followTouchComp_radius);
		UIHelp.Set (followTouchComp_speed, setting.followTouchComp_speed);


		

	}
	/// <summary>
	/// Reverse of Set: each control's value is written into its matching field through a ref. A
	/// field added to CustomSettings needs a line here and in Set to be shown and saved.
	/// </summary>
	void Get (ref CustomSettings setting)
	{
		UIHelp.Get (UseCustomSetting, ref setting.UseCustomSetting);
		UIHelp.Get (maxJumpPower, ref setting.maxJumpPower);
		UIHelp.Get (maxTargetingPercent, ref setting.maxTargetingPercent);
		UIHelp.Get (maxPlayerSpeedForTargetSqrt, ref setting.maxPlayerSpeedForTargetSqrt);
		UIHelp.Get (maxTimeStaying, ref setting.maxTimeStaying);
		UIHelp.Get (StayTimeToStatic, ref setting.StayTimeToStatic);
		
		UIHelp.Get (timeToSendFailAction, ref setting.timeToSendFailAction);
		UIHelp.Get (timeToSendWinAction, ref setting.timeToSendWinAction);
		UIHelp.Get (followTargetingScreenRadius, ref setting.followTargetingScreenRadius);
		UIHelp.Get (rollSensetivity, ref setting.rollSensetivity);
		
		UIHelp.Get (maxZoom, ref setting.maxZoom);
		UIHelp.Get (minZoom, ref setting.minZoom);
		UIHelp.Get (_maxZoomInStartSpeed, ref setting._maxZoomInStartSpeed);
		UIHelp.Get (_targetZoomInStart, ref setting._targetZoomInStart);
		
		UIHelp.Get (_waitingTimeInStart, ref setting._waitingTimeInStart);
		
		UIHelp.Get (_timeWaitForReturn, ref setting._timeWaitForReturn);
		
		UIHelp.Get (isRoll, ref setting.isRoll);
		
		UIHelp.Get (isReturnToPlayer, ref setting.isReturnToPlayer);
		
		UIHelp.Get (isZoom, ref setting.isZoom);
		
		UIHelp.Get (_useMaxZoomInStart, ref setting._useMaxZoomInStart);
		
		UIHelp.Get (_scale, ref setting._scale);
		UIHelp.Get (_maxRadius, ref setting._maxRadius);
		UIHelp.Get (_minRadius, ref setting._minRadius);
		UIHelp.Get (_useRelativeToScreen, ref setting._useRelativeToScreen);
		
		
		// The follow-player and follow-touch groups are read in the same order and pairs as Set
		// uses.
		UIHelp.Get (followPlayerComp_inWorldSpace, ref setting.followPlayerComp_inWorldSpace);
		
		UIHelp.Get (followPlayerComp_isFollow, ref setting.followPlayerComp_isFollow);
		
		UIHelp.Get (followPlayerComp_radius, ref setting.followPlayerComp_radius);
		UIHelp.Get (followPlayerComp_speed, ref setting.followPlayerComp_speed);
		
		UIHelp.Get (followTouchComp_inWorldSpace, ref setting.followTouchComp_inWorldSpace);
		
		UIHelp.Get (followTouchComp_isFollow, ref setting.followTouchComp_isFollow);
		
		UIHelp.Get (followTouchComp_radius, ref setting.followTouchComp_radius);
		UIHelp.Get (followTouchComp_speed, ref setting.followTouchComp_speed);
		
		
		
		
		
	}
}
