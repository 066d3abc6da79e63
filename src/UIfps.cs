/*
 * Shows a frame-rate estimate. It counts frames every Update and, every 1/time seconds, writes the
 * count scaled up to a per-second figure.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIfps : MonoBehaviour {

    [SerializeField] Text fpsText;
    int fps = 0, time = 2;

    void OnEnable()
    {
        StartCoroutine(timeCoroutine());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void Update()
    {
        fps++;
    }

    IEnumerator timeCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f/time);
            // With time 2, each sample covers half a second, so 30 frames counted shows as 60.
            fpsText.text = (fps*time).ToString();
            fps = 0;
        }
    }
}
