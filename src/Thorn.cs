using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Repeats a cycle: wait, show the thorn, push it along the line, play particles, then reset and
/// hide it.
/// </summary>
public class Thorn : MonoBehaviour
{
    [SerializeField] private Line line;

    [SerializeField]
    private GameObject thorn;

    [SerializeField] private float startTime = 1f;
    [SerializeField] private float waitTime = 1f;

    [SerializeField] private float speed = 3;
    [SerializeField] private float deltaTime = 1f;

    [SerializeField] private Animator animator;

    [SerializeField] private UnityEvent PushEvent;

    [SerializeField] private ParticleSystem particles;

    private Vector3 deltaPos;

    void Awake()
    {
        // The thorn keeps this offset from the line while it moves, so it does not have to start
        // exactly on the line. Taken once, before any push can move the thorn.
        deltaPos = thorn.transform.position - line.StartPosition;
    }

    void OnEnable()
    {
        StartCoroutine("PushCoroutine");
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator PushCoroutine()
    {
        float value = 0;

        while (true)
        {
            // positions of thorn in start - it is hide 

            yield return new WaitForSeconds(startTime);

            if (animator != null)
            {
                animator.SetBool("isOn", false);
            }

            thorn.SetActive(true);
            // появиться через waitTime
            yield return new WaitForSeconds(waitTime);

            //само появление - смещение по линии

            // выстрелим
            if (animator != null)
            {
                animator.SetBool("isOn", true);
            }
            if (PushEvent != null)
            {
                PushEvent.Invoke();
            }

            // At speed 3 the push takes about a third of a second; speed has to be above 0 or the
            // loop never ends.
            while (value < 1)
            {
                yield return null;
                thorn.transform.position = Vector3.Lerp(line.StartPosition + deltaPos, line.FinishPosition + deltaPos, value);
                value += Time.deltaTime*speed;
            }

            // кровища
            value = 0;
            // particles must be assigned, or the cycle stops here.
            particles.Play();
            // вернемся на исходную
            thorn.transform.position = Vector3.Lerp(line.StartPosition + deltaPos, line.FinishPosition + deltaPos, value);

            // спрячем шип
            thorn.SetActive(false);
        }
    }

}
