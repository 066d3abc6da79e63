/*
 * Pressing the button queues a congratulation pop-up with no payload.
 */
using UnityEngine;

public class UIOpenMore : UIButton 
{
	protected override void ButtonAction ()
	{
		base.ButtonAction ();

		UIPopUpManager.AddMessage(new UIPopUpMessage(PopUpType.Congratulation, null));
	}
}
