/*
 * Destroys its GameObject the configured number of seconds after Awake, using a coroutine started
 * by name.
 */
using UnityEngine;
using System.Collections;

public class DestroyInTime : MonoBehaviour
{
    [SerializeField]
    float seconds = 1f;

    void Awake()
    {
        StartCoroutine("DestroyCoroutine");
    }

    IEnumerator DestroyCoroutine()
    {
        yield return new WaitForSeconds(seconds);

        Destroy(gameObject);
    }
}
