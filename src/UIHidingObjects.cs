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
            toggle.onValueChanged.AddListener((value) =>
            {
                // A checked toggle means the objects are hidden, so visibility is set to the
                // inverse.
                PressToggle(toggle.isOn);
            });
        }
    }

    private void OnDisable()
    {
        if (toggle != null)
        {
            toggle.onValueChanged.RemoveListener((value) =>
            {
                PressToggle(value);
            });
        }
    }

    private void PressToggle(bool value)
    {
        HidingObjects.IsVisible = !value;
    }
}
