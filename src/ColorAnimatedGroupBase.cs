/*
 * Maps a value from 0 to 1 onto the CanvasGroup's alpha by linear interpolation between evenly
 * spaced keys in alphas. Subclasses call Set, which relies on Awake having cached the group and
 * the key spacing.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class ColorAnimatedGroupBase: MonoBehaviour
{
    [SerializeField, Range(0, 1)] float[] alphas = new float[0];
    [SerializeField] bool hideIfInvisible = true;
    [SerializeField] float minForHiding = 0.1f;

    float deltaSize;
    int num;
    CanvasGroup group;

    protected virtual void Awake()
    {
        group = gameObject.GetComponent<CanvasGroup>();
        // With n keys the spacing is 1/(n-1); three keys give 0.5, so keys sit at 0, 0.5 and 1.
        deltaSize = 1 / (alphas.Length - 1f);
    }

    protected void Set(float value)
    {
        group.alpha = GetAlpha(value);
        // With hideIfInvisible, below minForHiding the group stops taking input.
        group.interactable = !hideIfInvisible || group.alpha > minForHiding;
    }

    float GetAlpha(float value)
    {
        // The segment index is capped at n-2 so num + 1 stays in range: with three keys, value 1
        // gives index 2, which is capped to 1 with fraction 1, yielding the last key.
        num = Mathf.Clamp((int)(value / deltaSize), 0, alphas.Length - 2);

        return MathfPlus.GetLinearYValue(
            value / deltaSize - num
            , 0
            , alphas[num]
            , 1
            , alphas[num + 1]
        );
    }
}
