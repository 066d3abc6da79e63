/*
 * Fades the text's color value along a piecewise-linear curve over allTime seconds, updating every
 * deltaTime seconds. It then destroys its own game object. Enabling restarts the animation.
 */
using System.Collections;
using UnityEngine;

public class UIColorAnimatedTextByTime : ColorAnimatedTextBase
{
    [SerializeField]
    private float allTime;
    [SerializeField]
    private float deltaTime;

    [SerializeField]
    private float[] xs;
    [SerializeField]
    private float[] ys;

    private float currTime;
    private float currColor;

    void OnEnable()
    {
        StopCoroutine("ShowAndHideCoroutine");
        StartCoroutine("ShowAndHideCoroutine");
    }

    private IEnumerator ShowAndHideCoroutine()
    {

        currTime = 0f;

        // Example: with allTime 1 and deltaTime 0.3, samples are taken at 0, 0.3, 0.6 and 0.9. The
        // clamp then lifts the time to 1 and ends the loop, so the curve's end value is never
        // applied.
        while (currTime < allTime)
        {
            currColor = func(xs, ys, currTime / allTime);

            Set(currColor);

            currTime = Mathf.Clamp(currTime + deltaTime, 0f, allTime);
            yield return new WaitForSeconds(deltaTime);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// xs must be ascending, with ys the same length. Example: with xs {0, 0.5, 1}, ys {0, 1, 0}
    /// and x 0.75, the result is 1 + (0 - 1) * 0.25 / 0.5 = 0.5. An x outside the xs range returns
    /// 0.
    /// </summary>
    private float func(float[] xs, float[] ys, float xValue)
    {
        for (int i = 0; i < xs.Length - 1; i++)
        {
            if (xValue >= xs[i] && xValue <= xs[i + 1])
            {
                return ys[i] + (ys[i + 1] - ys[i]) * (xValue - xs[i]) / (xs[i + 1] - xs[i]);
            }
        }

        return 0f;
    }
}
