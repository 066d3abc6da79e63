using Sytatro;

/// <summary>
/// Turns the pointer messages Unity sends for this object's collider into OnDown, OnDrag, OnUp and
/// OnUpAsButton, keeping OnMouseEvents' drag delta up to date.
/// </summary>
public class SpriteBase : XBehaviour
{
    void OnMouseDown()
    {
        OnMouseEvents.Press();
        OnDown();
    }

    void OnMouseDrag()
    {
        OnMouseEvents.Drag();
        OnDrag();
    }

    void OnMouseUp()
    {
        OnUp();
    }

    void OnMouseUpAsButton()
    {
        OnUpAsButton();
    }

    protected virtual void OnDown()
    {
    }

    protected virtual void OnDrag()
    {
    }

    protected virtual void OnUp()
    {
    }

    protected virtual void OnUpAsButton()
    {
    }
}
