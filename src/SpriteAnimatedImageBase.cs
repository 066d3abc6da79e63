/*
 * Cross-fades two Images as a ScrollRect scrolls horizontally. While enabled, it listens to the
 * scroll's value changes and also applies the current position at once. The 0..1 range is split
 * into sprites.Length - 1 segments; in each segment one image fades out while the other fades in,
 * and the roles swap on alternate segments.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimatedImageBase : MonoBehaviour
{

	[SerializeField] ScrollRect rect;
	[SerializeField] Sprite[] sprites = new Sprite[0];

    float deltaSize;
    int num;
    [SerializeField] Image image1;
    [SerializeField] Image image2;
    Color color1;
    Color color2;

    bool isImage1 = true;

    void OnEnable()
    {
        rect.onValueChanged.AddListener(OnScrollValueChanged);
        UpdateColor();
    }

    void OnDisable()
    {
        rect.onValueChanged.RemoveListener(OnScrollValueChanged);
    }

    void OnScrollValueChanged(Vector2 arg0)
    {
        UpdateColor();
    }

    void UpdateColor()
    {
        Set(rect.horizontalNormalizedPosition);
    }

    void Awake()
	{
		// Awake runs before OnEnable, so the spacing and base colors are ready when the first
		// update applies; only the alpha of each cached color is changed later.
		deltaSize = 1 / (sprites.Length - 1f);

        color1 = image1.color;
        color2 = image2.color;
    }

    protected void Set(float value)
    {
        GetAlpha(value);
    }
    
    void GetAlpha(float value)
    {
        num = (int)(value / deltaSize);

        // The fraction of the way through the current segment, 0..1.
        float diff = value / deltaSize - num;

        // Example with 3 sprites, spacing 0.5: value 0 gives image1 alpha 1 and image2 alpha 0.
        // Value 0.5 gives num 1 and diff 0, so image1 alpha 0 and image2 alpha 1. Value 0.75 gives
        // alpha 0.5 for each.
        Vector2 first = num % 2 == 0 ? new Vector2(1, 0) : new Vector2(0, 1);
        Vector2 second = num % 2 == 0 ? new Vector2(0, 1) : new Vector2(1, 0);

        Vector2 delta = Vector2.Lerp(first, second, diff);

        // Color alpha runs from 0 to 1.
        color1.a = delta.x;
        color2.a = delta.y;

        image1.color = color1;
        image2.color = color2;
    }
}
