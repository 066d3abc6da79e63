/*
 * Animates a hint indicator from GameController's level-hinted event. It is forced off on disable
 * and only changes again on the next event.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class UIHintingAnimation : MonoBehaviour
{
    private Animator animator;

    private void Awake()
    {
        // RequireComponent guarantees that this lookup finds an Animator.
        animator = gameObject.GetComponent<Animator>();
    }

    private void OnEnable()
    {
        GameController.ActionLevelIsHinted += Show;
    }

    private void OnDisable()
    {
        GameController.ActionLevelIsHinted -= Show;
        // Resets the animation so that re-enabling starts from the off state.
        Show(false);
    }

    private void Show(bool value)
    {
        animator.SetBool("isOn", value);
    }
}
