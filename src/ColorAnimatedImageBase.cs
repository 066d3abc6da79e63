/*
 * Tints the Image on this object by blending between evenly spaced colors for a 0..1 value that
 * subclasses pass to Set.
 */
using UnityEngine;


using UnityEngine.UI;

public class ColorAnimatedImageBase : MonoBehaviour
{
    [SerializeField] Color[] colors = new Color[0];

    float deltaSize;
    int num;
    Image image;

    void Awake()
    {
        image = gameObject.GetComponent<Image>();
        deltaSize = 1 / (colors.Length - 1f);
    }

    protected void Set(float value)
    {
        // The 0.99 cap keeps value/deltaSize below colors.Length - 1, so num + 1 never passes the
        // last color.
        image.color = GetColor(Mathf.Clamp(value, 0, 0.99f));
    }

    Color GetColor(float value)
    {
        num = Mathf.Clamp((int)(value / deltaSize), 0, colors.Length - 1);

        return Color.Lerp(
            colors[num],
            colors[num + 1],
            value / deltaSize - num
        );
    }
}
