/*
 * Releasing this sprite as a button fires the assigned gun, if one is set.
 */
using UnityEngine;

public class GunButton : SpriteBase
{
    [SerializeField] private Gun _gun;

    protected override void OnUpAsButton()
    {
        base.OnUpAsButton();
        if (_gun != null)
        {
            _gun.Fire();
        }
    }
}
