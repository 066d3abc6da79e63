/*
 * Base for components that write a string into the Text on the same game object through a
 * write-only Text property.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UIText : MonoBehaviour
{
    private Text text;

    protected virtual void Awake()
    {
        text = gameObject.GetComponent<Text>();
    }

    protected string Text
    {
        set
        {
            // Writes made before Awake has found the component are dropped silently.
            if (text != null)
            {
                text.text = value;
            }
        }
    }
}
