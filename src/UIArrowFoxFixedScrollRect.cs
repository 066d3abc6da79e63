/*
 * Arrow button that steps a FixedScrollRect one page in its configured direction. It disables
 * itself when the rect sits on the matching edge. It subscribes to the rect's step-change event
 * while enabled and unsubscribes when disabled, so repeated enabling does not stack handlers.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIArrowFoxFixedScrollRect : MonoBehaviour
{
    [SerializeField]
    private FixedScrollRect rect;
    [SerializeField]
    private DirectionEnum direction;

    private Button button;

    private void Awake()
    {
        // Awake runs before OnEnable, so the button exists when OnEnable sets its interactable
        // state.
        button = gameObject.GetComponent<Button>();
    }

    private void OnEnable()
    {
        rect.OnIntValueChanged += HandleOnIntValueChanged;
        // Applies the current edge state immediately instead of waiting for the next change event.
        HandleOnIntValueChanged(rect.CurrHorizontalStep, rect.CurrVerticalStep);
        button.onClick.AddListener(Press);

    }

    private void OnDisable()
    {
        rect.OnIntValueChanged -= HandleOnIntValueChanged;
        button.onClick.RemoveListener(Press);
    }

    private void Press()
    {
        switch (direction)
        {
            case DirectionEnum.Down:
                {
                    rect.SetPosition(rect.CurrHorizontalStep, rect.CurrVerticalStep - 1);
                    break;
                }
            case DirectionEnum.Left:
                {
                    rect.SetPosition(rect.CurrHorizontalStep - 1, rect.CurrVerticalStep);
                    break;
                }
            case DirectionEnum.Right:
                {
                    rect.SetPosition(rect.CurrHorizontalStep + 1, rect.CurrVerticalStep);
                    break;
                }
            case DirectionEnum.Up:
                {
                    rect.SetPosition(rect.CurrHorizontalStep, rect.CurrVerticalStep + 1);
                    break;
                }
        }
    }

    /// <summary>
    /// arg1 is the horizontal step and arg2 the vertical step. Example: with HorizontalSteps 5 and
    /// horizontal step 4, the Right arrow is disabled; at step 0, Left is disabled.
    /// </summary>
    private void HandleOnIntValueChanged(int arg1, int arg2)
    {
        switch (direction)
        {
            case DirectionEnum.Down:
                {
                    button.interactable = arg2 != 0;
                    break;
                }
            case DirectionEnum.Left:
                {
                    button.interactable = arg1 != 0;
                    break;
                }
            case DirectionEnum.Right:
                {
                    button.interactable = arg1 != rect.HorizontalSteps - 1;
                    break;
                }
            case DirectionEnum.Up:
                {
                    button.interactable = arg2 != rect.VerticalSteps - 1;
                    break;
                }
        }
    }
}
