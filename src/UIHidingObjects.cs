/*
 * Ties a toggle to the global HidingObjects visibility flag. A checked toggle hides the objects,
 * and the listener exists only while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHidingObjects : MonoBehaviour
{
    [SerializeField]
    private Toggle toggle;

    private void OnEnable()
    {
        if (toggle != null)
        {
            toggle.onValueChanged.AddListener(PressToggle);
        }
    }

    private void OnDisable()
    {
        if (toggle != null)
        {
            toggle.onValueChanged.RemoveListener(PressToggle);
        }
    }

    private void PressToggle(bool value)
    {
        HidingObjects.IsVisible = !value;
    }
}
