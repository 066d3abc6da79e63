/*
 * Lets mechanics raise the shared static MechanicAction event through SendAction, which is skipped
 * when nothing subscribes. While enabled, each instance also listens to Player state changes
 * through a virtual handler that is empty here.
 */
using System;
using Sytatro;
using UnityEngine;

public class MechanicBase : SpriteBase 
{
    public static event Action<MechanicType> MechanicAction;
    
    protected virtual void OnEnable()
    {
        Player.StateAction += StateHandler;
    }


    protected virtual void OnDisable()
    {
         Player.StateAction -= StateHandler;
    }

    protected virtual void StateHandler(States prev, States curr)
    {
        
    }

    protected void SendAction(MechanicType type)
    {
        if (MechanicAction != null)
        {
            MechanicAction(type);
        }
    }
}
