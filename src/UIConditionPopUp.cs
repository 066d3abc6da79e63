/*
 * Popup that adds only empty Start and Update methods to the base popup behavior.
 */
using UnityEngine;

public class UIConditionPopUp : UIBasePopUp
{
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
