/*
 * Shows or hides a hint panel through the animator's "isOn" flag, following GameController's
 * level-hinted state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHintInLevel : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    public bool Visible
    {
        get
        {
            return animator.GetBool("isOn");
        }
        set
        {
            animator.SetBool("isOn", value);
        }
    }

    private void OnEnable()
    {
        GameController.ActionLevelIsHinted += Show;

        // Applies the current hint state right after subscribing, so a panel enabled mid-level is
        // correct before any event fires.
        Show(GameController.LevelIsHinted);
    }

    private void OnDisable()
    {
        GameController.ActionLevelIsHinted -= Show;
    }

    private void Show(bool value)
    {
        Visible = value;
    }
}
