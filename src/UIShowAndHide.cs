/*
 * Animates an image's color value along a piecewise-linear curve and then destroys its game
 * object. On Android it calls GPGSManager.Autorize just before that. Enabling restarts the
 * coroutine.
 */
using System.Collections;
using UnityEngine;

public class UIShowAndHide : ColorAnimatedImageBase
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

        // Time advances 1.5 times deltaTime per wait, and the curve is sampled at 1.8 times the
        // normalized time. Example: with allTime 1 and deltaTime 0.1, samples fall at x = 0, 0.27
        // and so on up to 1.62 over seven waits, so xs must cover up to about 1.8.
        while (currTime < allTime)
        {
            currColor = func(xs, ys, currTime * 1.8f / allTime);

            Set(currColor);

            currTime = Mathf.Clamp(currTime + deltaTime * 1.5f, 0f, allTime);
            yield return new WaitForSeconds(deltaTime);
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            GPGSManager.Autorize();
        }

        Destroy(gameObject);

    }

    /// <summary>
    /// Linear interpolation between the neighboring points of an ascending xs. Any x outside the xs
    /// range gives 0.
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
