/*
 * Binds the music and effects toggles to the global sound flags with inverted meaning: a toggle
 * that is on means that sound is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISoundSetting : MonoBehaviour
{
	[SerializeField] Toggle toggleMusicVolume;
	[SerializeField] Toggle toggleFXVolume;

	void OnEnable()
	{
		// The toggles are synced before the listeners are attached. That way, setting isOn here
		// cannot fire a handler and write the value back.
		UpdateToggles();

		if (toggleFXVolume != null)
			toggleFXVolume.onValueChanged.AddListener(
				(value) => SoundVolume.EffectIsOn = !value
				);
		
		if (toggleMusicVolume != null)
			toggleMusicVolume.onValueChanged.AddListener(
				(value) => SoundVolume.MusicIsOn = !value
				);
	}

	void OnDisable()
	{
		if (toggleFXVolume != null)
			toggleFXVolume.onValueChanged.RemoveAllListeners();
		
		if (toggleMusicVolume != null)
			toggleMusicVolume.onValueChanged.RemoveAllListeners();
	}

	void UpdateToggles()
	{
		if(toggleFXVolume != null)
		{
			// With effects enabled, for example, the toggle is set off.
			toggleFXVolume.isOn = !SoundVolume.EffectIsOn;
		}
		if(toggleMusicVolume != null)
		{
			toggleMusicVolume.isOn = !SoundVolume.MusicIsOn;
		}
	}
}
