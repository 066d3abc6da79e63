/*
 * Facebook widget that tracks FacebookManager's state and user while enabled and shows the user's
 * first name, or empty text when there is no user. Click opens the Facebook page when the state is
 * User or Login, and otherwise starts a login. Enabling subscribes and applies current values
 * immediately, and disabling unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIFacebook : MonoBehaviour
{
	[SerializeField] private Text nameText;
	[SerializeField] private Button fbButton;
	[SerializeField]FBState fbState;
	void OnEnable ()
	{
		
		
		FacebookManager.FBStateAction+=FBStateHandler;
		FacebookManager.FBUserAction+=FBUserHandler;
		
		FBStateHandler(FacebookManager.State);
		FBUserHandler(FacebookManager.User);
		
	}
	void OnDisable (){
		
		FacebookManager.FBStateAction-=FBStateHandler;
		FacebookManager.FBUserAction-=FBUserHandler;
	}

	private void FBStateHandler(FBState state){
		fbState=state;
		
	}

	private void FBUserHandler(FBUser user){
		if (nameText!=null) nameText.text=user!=null?user.FirstName:string.Empty;
		
		
	}

	
	public void Click(){

		    if (fbState==FBState.User || fbState==FBState.Login) {
			    GoToFacebook();
		    }else{
			    SignIn();
		    }
	}
		
	private void SignIn(){
		FacebookManager.Login();
	}
	private void GoToFacebook(){
		Application.OpenURL(GameInfo.facebookOpenPage);
	}
	
}
