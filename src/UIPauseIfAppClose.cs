/*
 * When the app quits or gets any application-pause callback, pauses the game and shows the pause
 * view, but only while this component is enabled. pauseStatus is not checked, so resuming also
 * pauses. The static i holds the last instance to run Awake. ForcePause uses it, whether or not
 * that instance is enabled.
 */
using UnityEngine;

public class UIPauseIfAppClose : MonoBehaviour 
{
	private bool isOpen;
	[SerializeField] private GameObject inPauseObj;
	[SerializeField] private GameObject inGameObj;
	private static UIPauseIfAppClose i;

	private void Awake()
	{
		i = this;
	}

	private void OnEnable()
	{
		isOpen = true;
	}

	private void OnDisable()
	{
		isOpen = false;
	}

	void OnApplicationQuit()
	{
		if(isOpen)
		{
			GameController.Pause(true);
			Pause(true);
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(isOpen)
		{
			GameController.Pause(true);
			Pause(true);
		}
	}

	void Pause(bool value)
	{
		// true shows inPauseObj and hides inGameObj; false does the reverse.
		if (inPauseObj != null)
		{
			inPauseObj.gameObject.SetActive(value);
		}
		if (inGameObj != null)
		{
			inGameObj.gameObject.SetActive(!value);
		}
	}


	public static void ForcePause()
	{
		if (i != null)
		{
			GameController.Pause(true);
			i.Pause(true);
		}
	}
}
