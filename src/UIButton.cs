/*
 * Base for components that run ButtonAction on their Button's click while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIButton : MonoBehaviour
{
    protected Button button { get; private set; }

    protected virtual void Awake()
    {
        button = gameObject.GetComponent<Button>();
    }

    protected virtual void OnEnable()
    {
        button.onClick.AddListener(ButtonAction);
    }

    protected virtual void OnDisable()
    {
        // Removes every listener, including any added to this button by other code.
        button.onClick.RemoveAllListeners();
    }

    protected virtual void ButtonAction() { }
}
