/*
 * Makes the first, second and third buttons interactable when the current level's day-mode star
 * count exceeds 0, 1 and 2; any exception is swallowed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UICurrLevelStarProgress : MonoBehaviour {

    [SerializeField]
    Button first, second, third;

	void OnEnable () {
        try {
            if (GameController.CurrLevelProgress != null) {
                int val = GameController.CurrLevelProgress.DayMode.StarCount;

                first.interactable = val > 0;
                second.interactable = val > 1;
                third.interactable = val > 2;

            }
	    
        }catch (Exception) {

        }

	}
	

}
