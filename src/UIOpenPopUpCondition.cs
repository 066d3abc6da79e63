/*
 * On click, queues a Condition pop-up with no payload on UIPopUpManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOpenPopUpCondition : UIButton 
{
    protected override void ButtonAction()
    {
        base.ButtonAction();
        UIPopUpManager.AddMessage(new UIPopUpMessage( PopUpType.Condition, null));
        
    }
}
