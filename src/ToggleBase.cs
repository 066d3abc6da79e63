/*
 * Drives the visual and trigger side of a switch. While enabled, it follows the linked toggled
 * object's state events by swapping the sprite and the animator's isOn flag. It also fires the
 * inspector events when a Player-tagged collider enters or leaves its trigger. Subscribing on
 * enable and unsubscribing on disable stops a disabled switch from reacting.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Sytatro;

/// <summary>
/// Toggle должен содержать события включения/выключения переключателя
/// isVisible
/// </summary>
public class ToggleBase : XBehaviour
{
    [SerializeField] private Sprite OnSprite;
    [SerializeField] private Sprite OffSprite;
    [SerializeField] private Animator animator;

    [SerializeField] private UnityEvent OnTriggerEnter;
    [SerializeField] private UnityEvent OnTriggerExit;

    [SerializeField] private ToggledObjectBase obj;

    [SerializeField] private SpriteRenderer spriteRend;

    void OnEnable()
    {
        // Every enable replaces the serialized spriteRend with this object's own SpriteRenderer,
        // so a renderer assigned in the inspector is not kept.
        spriteRend = GetComponent<SpriteRenderer>();
        if (obj != null)
        {
            obj.StateAction += StateHandler;
        }
    }

    void OnDisable()
    {
        if (obj != null)
        {
            obj.StateAction -= StateHandler;
        }
    }

    private ToggleState State
    {
        set
        {
            if (spriteRend != null)
            {
                // Any state other than On shows OffSprite.
                spriteRend.sprite = value == ToggleState.On ? OnSprite : OffSprite;
            }
           
            if (animator != null)
            {
                animator.SetBool("isOn", value == ToggleState.On);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Player"))
        {
            OnTriggerEnter.Invoke();
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Player"))
        {
            OnTriggerExit.Invoke();
        }
    }

    void StateHandler(ToggleState state)
    {
        State = state;
    }

   
}
