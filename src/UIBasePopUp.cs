/*
 * Base popup that shows or hides itself through the animator's "isOn" bool. While enabled it wires
 * an optional close button to Close. Subclasses override Show to read their own entries from the
 * input dictionary after calling the base version.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBasePopUp : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    [SerializeField]
    [ReadOnly]
    private bool _isOpen;

    [SerializeField]
    private Button closeButton;

    [SerializeField]
    private PopUpType type;

    public Action ActionClose;

    public PopUpType Type
    {
        get
        {
            return type;
        }
    }

    protected virtual bool IsOpen
    {
        get
        {
            return _isOpen;
        }
        set
        {
            // Only real changes reach the animator, so repeated opens or closes do not retrigger
            // transitions.
            if (_isOpen == value) { return; }

            _isOpen = value;
            animator.SetBool("isOn", _isOpen);
        }
    }

    protected virtual void OnEnable()
    {
        if (closeButton != null)
        {
            closeButton.onClick.AddListener(Close);
        }
    }

    protected virtual void OnDisable()
    {
        if (closeButton != null)
        {
            closeButton.onClick.RemoveListener(Close);
        }
    }

    protected virtual void Close()
    {
        // The callback runs before the popup starts closing.
        if (ActionClose != null)
        {
            ActionClose.Invoke();
        }
        IsOpen = false;
    }

    public virtual void Show(Dictionary<string, object> input)
    {
        IsOpen = true;
    }
}
