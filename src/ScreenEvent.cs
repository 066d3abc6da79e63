/*
 * Polls the screen size and the main camera's orthographic size each frame, in the editor as well,
 * and raises static events when either changes. Awake records the starting values, so no event
 * fires until a real change occurs. Both Awake and Update need Camera.main to exist.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class ScreenEvent : MonoBehaviour
{
    /// <summary>
    /// Static, so listeners such as ParentSizeFilter subscribe without a reference; the events fire
    /// only while a ScreenEvent instance is updating.
    /// </summary>
    public static event Action ResolutionChange;
    public static event Action<float> OrthographicSizeAction;

    float width;
    float height;
	float orthographicSize;
    void Awake()
    {
        width = Screen.width;
        height = Screen.height;
		orthographicSize = Camera.main.orthographicSize;
    }
	
    void Update()
    {
        if (Screen.width != width || Screen.height != height)
        {
            width = Screen.width;
            height = Screen.height;

            if(ResolutionChange != null)
            {
                ResolutionChange();
            }
        }
		
		if (orthographicSize != Camera.main.orthographicSize)
        {
            orthographicSize = Camera.main.orthographicSize;
            
			if(OrthographicSizeAction != null)
            {
				OrthographicSizeAction(orthographicSize);
            }
        }
    }
}
