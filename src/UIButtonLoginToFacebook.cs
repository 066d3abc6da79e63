/*
 * Button that starts a Facebook login and follows FacebookManager's state. Enabling subscribes and
 * applies the current state at once, and disabling unsubscribes. The button is interactable and
 * shows the page text unless the state is None.
 */
using UnityEngine;
using UnityEngine.UI;



public class UIButtonLoginToFacebook : UIButton 
{
	[SerializeField,ReadOnly]FBState fbState;
    [SerializeField]
	Text text;
    protected override void OnEnable () {
		base.OnEnable ();
        FacebookManager.FBStateAction+=FBStateHandler;
		FBStateHandler(FacebookManager.State);
	}
	protected override void OnDisable () {
		base.OnDisable ();
		FacebookManager.FBStateAction-=FBStateHandler;
	}
	private void FBStateHandler(FBState state){
		fbState=state;
		button.interactable=(state!=FBState.None);
        text.text = state != FBState.None ? LocaleManager.GetText(LocaleManager.UI_TEXT.FBPage) : LocaleManager.GetText(LocaleManager.UI_TEXT.NoConnection);
		
	}
	protected override void ButtonAction (){
		base.ButtonAction ();
		FacebookManager.Login();
	}


	
}
