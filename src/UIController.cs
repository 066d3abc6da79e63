/*
 * Persistent single controller that swaps menu screens by activating one root object per UI state.
 * Setting CurrState records the previous state, deactivates the old screen, activates the new one
 * and then raises ScreenStateAction with the new state. The level menu for pack 0 uses the bonus
 * level menu instead of the regular one. Opening pack 4's level menu can queue a one-time
 * congratulation pop-up.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class UIController : MonoBehaviour {

    [SerializeField]
	GameObject UILevelMenu, UIPackMenu , UIGameMenu, UIWinLevel, UIMainMenu, UISettings,backGround,
    UILevelBonusMenu;
	/// <summary>
	/// The first instance; Awake destroys later copies, and the static SwitchUIState reads every
	/// screen object through it.
	/// </summary>
	static UIController i;
    /// <summary>
    /// Static, so the state outlives scene loads; because it starts as MainMenu, a first assignment
    /// of MainMenu does nothing.
    /// </summary>
    static UIState __currState = UIState.MainMenu;
    void Awake() {
        if (i == null) {
            i = this;
            DontDestroyOnLoad(gameObject);
        } else if (i != this) {
            DestroyImmediate(gameObject);
        }
    }

    public static event Action<UIState> ScreenStateAction;

   
    
    public static UIState PreviosState {
        get;
        private set;
    }


	public static UIState CurrState {
		get {
			return __currState;
		}
		set {
			// Assigning the current state again toggles no screens and raises no event.
			if (value == __currState) return;
            

			
			PreviosState = __currState;
			__currState = value;
            
            
			
			SwitchUIState (PreviosState , false);
			SwitchUIState (__currState , true);
            
            if (ScreenStateAction != null) ScreenStateAction(value);
           
		}
	}
    static void SwitchUIState(UIState state , bool open){
		
		// States without a case here change no objects.
		switch (state) {
        
        
        case UIState.Settings:
            i.UISettings.SetActive (open);
            break;
      

        case UIState.GameMenu:
            i.UIGameMenu.SetActive(open);
            break;
        case UIState.GameWin:
            i.UIWinLevel.SetActive(open);
            break;
        case UIState.LevelMenu:
            if (GameController.CurrPackId != null && GameController.CurrPackId.Value == 0) {
                i.UILevelBonusMenu.SetActive(open);
            } else {
                i.UILevelMenu.SetActive(open);
            }
            if (GameController.CurrPackId != null) {
                // The congratulation shows once per install, the first time the menu for pack 4
                // opens with packs 1 to 4 passed; the flag is set when it is shown.
                if (GameController.CurrPackId.Value==4 && open == true) {
                    if (PlayerPrefs.GetInt("CompleteAllOfPacks")<1) {
                        List<PackProgress> progresses = Progress.PackProgress;
                        
                        if (progresses[1].IsPassed &&progresses[2].IsPassed &&progresses[3].IsPassed &&progresses[4].IsPassed ) {
                            PlayerPrefs.SetInt("CompleteAllOfPacks",1);
                            UIPopUpManager.AddMessage(new UIPopUpMessage(PopUpType.Congratulation, null));
                        }
                    }
                }
            }
            break;
        case UIState.MainMenu:
            i.UIMainMenu.SetActive(open);
           
            break;
		case UIState.PackMenu:
			i.UIPackMenu.SetActive(open);
          
			break;

		}
	}
}
