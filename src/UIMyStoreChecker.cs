/*
 * One second after a press, logs the store's init, billing, refresh and restore states, hint count
 * and the PackPrice(2) value. It then logs again every four seconds, and each press starts another
 * such chain.
 */
using UnityEngine;
using UnityEngine.UI;
using MySoomlaStore;

public class UIMyStoreChecker : UIButton 
{
	protected override void ButtonAction ()
	{
		base.ButtonAction ();

		Invoke("Check",1f);
	}

	void Check()
	{
		Debug.Log(string.Format("<b>MYSTORE.Init {0} Billing {1} Refresh {2} Restore {3} HCount {4} PPrice {5} </b>",
		                MyStore.Inited,
						MyStore.BillingState,
						MyStore.RefreshingState,
						MyStore.RestoreState,
						MyStore.HintCount,
						MyStore.PackPrice(2)
						));

		Invoke("Check",4f);
	}
}
