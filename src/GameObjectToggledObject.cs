/*
 * Shows one of two objects to match the toggle state. Setting Off activates gameObjectOff and
 * hides gameObjectOn, and any other state does the reverse. The base state is stored before either
 * object is touched.
 */
using UnityEngine;

public class GameObjectToggledObject : ToggledObjectBase
{
    [SerializeField]
    private GameObject gameObjectOn;
    [SerializeField]
    private GameObject gameObjectOff;

    public override ToggleState State
    {
        get
        {
            return base.State;
        }
        protected set
        {
            base.State = value;
            if (value == ToggleState.Off)
            {
                gameObjectOn.SetActive(false);
                gameObjectOff.SetActive(true);
            }
            else
            {
                gameObjectOn.SetActive(true);
                gameObjectOff.SetActive(false);
            }
        }
    }
}
