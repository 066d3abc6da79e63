/*
 * Fans game events out to a set of analytics back ends. Awake fills the static back-end array,
 * starts their sessions and subscribes static handlers to game, UI, Facebook, notification and
 * store events. Each handler may log through Response and then forwards the call to every back
 * end, and OnDestroy disposes the back ends and unsubscribes. MyGameAnalytics is the one back end
 * created here; it turns those calls into GameAnalytics SDK resource, design, progression and
 * business events, using the two-digit ids and answer names from MyBaseAnalytics.
 */
using UnityEngine;
using System;

public class Analytics : MonoBehaviour
{
	/// <summary>
	/// Gates only the Response log; events still reach the back ends when it is false.
	/// </summary>
	static bool isDebug = true;

    /// <summary>
    /// Empty until Awake runs, so a handler called earlier loops over nothing and sends no event.
    /// </summary>
    static IAnalytics[] UsingAnalytics = new IAnalytics[0];

	/// <summary>
	/// Write-only: assigning a string logs it with a coloured prefix when isDebug is set, and
	/// nothing is stored.
	/// </summary>
	protected static string Response
	{
		set { if (isDebug) Debug.Log("<b><color=yellow>ANALYTICS</color></b>." + value); }
	}

    public static void BusinessItem(MySoomlaStore.ItemMarketPurchaseState state, Soomla.Store.PurchasableVirtualItem pvi)
    {
        // Only successful purchases are reported; every other state sends nothing.
        if (state == MySoomlaStore.ItemMarketPurchaseState.Successed)
        {
			string itemType = string.Empty;
			Soomla.Store.PurchaseWithMarket withMarket = pvi.PurchaseType as Soomla.Store.PurchaseWithMarket;
			// VirtualGood purchases are labelled as packs and every other purchasable item as
			// hints.
			if (pvi is Soomla.Store.VirtualGood) {
				itemType = "pack";
			} else {
				itemType = "hint";
			}
            foreach (var analytic in UsingAnalytics)
            {
                // The price is divided by 10000 and truncated to int, so a MarketPriceMicros of
                // 1990000 is sent as 199.
                analytic.BusinessItem(withMarket.MarketItem.MarketCurrencyCode,
					(int)(withMarket.MarketItem.MarketPriceMicros / 10000f),
                    itemType,
					withMarket.MarketItem.ProductId,
                    "shop");
            }
        }
    }

	void Awake () {
		// The array must be set before StartAnalytics, which iterates it.
		UsingAnalytics = new IAnalytics[] { new MyGameAnalytics() };
		StartAnalytics();

		// These events are reached through their types and outlive this component, so each
		// subscription made here is removed again in OnDestroy.
		GameController.FailLevelAction += FailLevel;
		GameController.WinLevelAction += WinLevel;
		GameController.ForceReloadLevelAction += ReloadLevel;
		GameController.StartLevelAction += StartLevel;
		UIController.ScreenStateAction += LogScreen;
		FacebookManager.FBUserAction += FBUserHandler;
		NotificationManager.ActionResult += HandleNotificationResult;
        MySoomlaStore.MyStore.ActionItemMarketPurchase += BusinessItem;
		MySoomlaStore.MyStore.ActionHintDelta += HandleHint;
		// Sends the current user at once, so a user set before this component woke is still
		// reported; the handler skips a null user.
		FBUserHandler(FacebookManager.User);
	}

	void OnDestroy () {
		// Back ends are disposed before the handlers are detached; the array itself stays in
		// place.
		DisposeAnalytics();

		GameController.FailLevelAction -= FailLevel;
		GameController.WinLevelAction -= WinLevel;
		GameController.ForceReloadLevelAction -= ReloadLevel;
		GameController.StartLevelAction -= StartLevel;
		UIController.ScreenStateAction -= LogScreen;
		FacebookManager.FBUserAction -= FBUserHandler;
		NotificationManager.ActionResult -= HandleNotificationResult;
        MySoomlaStore.MyStore.ActionItemMarketPurchase -= BusinessItem;
		MySoomlaStore.MyStore.ActionHintDelta -= HandleHint;
	}

	static void HandleNotificationResult (bool value1, bool value2) {
		foreach (var analytic in UsingAnalytics) {
			analytic.Notification(value1, value2);
		}
	}

	/// <summary>
	/// The sign of count picks the event: positive is a purchase of count hints, negative is one
	/// use, and zero sends nothing. A missing current pack or level is sent as -1.
	/// </summary>
	static void HandleHint (int count) {
		foreach (var analytic in UsingAnalytics) {
			if (count > 0) {
				analytic.BuyHint(
					GameController.CurrPackId.HasValue ? GameController.CurrPackId.Value : -1,
					GameController.CurrLevelId.HasValue ? GameController.CurrLevelId.Value : -1,
					count);
			} else if (count < 0) {
				analytic.UseHint(
					GameController.CurrPackId.HasValue ? GameController.CurrPackId.Value : -1,
					GameController.CurrLevelId.HasValue ? GameController.CurrLevelId.Value : -1);
			}
		}
	}

	static void StartAnalytics () {
        foreach (var analytic in UsingAnalytics)
        {
            analytic.StartSession();
        }
    }

    static void DisposeAnalytics()
    {
        foreach (var analytic in UsingAnalytics)
        {
            analytic.Dispose();
        }
	}

	/// <summary>
	/// Only the year is kept from the birth date; a missing date, like any other missing field, is
	/// passed as null.
	/// </summary>
	static void FBUserHandler (FBUser user) {
		if (user == null) {
			return;
		}
		Response = "User " + user.Name;
        foreach (var analytic in UsingAnalytics)
        {
            analytic.User(
                user.Birth_day.HasValue ? (int?) user.Birth_day.Value.Year : null,
                user.Age_Range_Min, user.Age_Range_Max,
                user.Gender,
                user.Friends_count);
        }
	}

	static void WinLevel (int packId, int levelId, bool isDayMode, LevelResult result) {
		Response = string.Format("Win(pack : {0}, level : {1})", packId, levelId);
		foreach (var analytic in UsingAnalytics) {
			analytic.WinLevel(packId, levelId, isDayMode, result);
		}
	}

	static void FailLevel (int packId, int levelId, bool isDayMode, LevelResult result) {
		Response = string.Format("Fail(pack : {0}, level : {1})", packId, levelId);
		foreach (var analytic in UsingAnalytics) {
			analytic.FailLevel(packId, levelId, isDayMode, result);
		}
	}

	static void ReloadLevel (int packId, int levelId, bool isDayMode, LevelResult result) {
		Response = string.Format("Reload(pack : {0}, level : {1})", packId, levelId);
		foreach (var analytic in UsingAnalytics) {
			analytic.ReloadLevel(packId, levelId, isDayMode, result);
		}
	}

	static void StartLevel (int packId, int levelId, bool isDayMode) {
		Response = string.Format("StartLevel(pack : {0}, level : {1})", packId, levelId);
		foreach (var analytic in UsingAnalytics) {
			analytic.StartLevel(packId, levelId, isDayMode);
		}
	}

	/// <summary>
	/// The UI state is sent as its enum name.
	/// </summary>
	static void LogScreen (UIState state) {
		Response = "LogScreen " + state;
		foreach (var analytic in UsingAnalytics) {
			analytic.LogScreen(state.ToString());
		}
	}
}

/// <summary>
/// Contract for one analytics back end; Analytics calls StartSession in Awake, Dispose in OnDestroy
/// and the event members as events arrive.
/// </summary>
public interface IAnalytics
{
	void StartSession();
	void Dispose();
	void LogScreen (string name);
	void LogEvent(string eventCategory, string eventAction, string eventLabel, long value);
	void WinLevel (int packId, int levelId, bool isDayMode, LevelResult result);
	void FailLevel(int packId, int levelId, bool isDayMode, LevelResult result);
	void ReloadLevel(int packId, int levelId, bool isDayMode, LevelResult result);
	void StartLevel(int packId, int levelId, bool isDayMode);
	void User(int? year, int? minAge, int? maxAge, bool? gender, int? friends_count);
	void UseHint(int packId, int levelId);
	void BuyHint(int packId, int levelId, int count);
    void BusinessItem(string currency, int count, string itemType, string itemId, string cartType);
	void Notification(bool value1, bool value2);
}

public class MyBaseAnalytics
{
	/// <summary>
	/// Read from the device each time it is accessed.
	/// </summary>
	protected static string deviceId {
		get {
			return SystemInfo.deviceUniqueIdentifier;
		}
	}

	/// <summary>
	/// Pads ids below 10 with one leading zero: 7 gives "07", 12 gives "12".
	/// </summary>
	protected static string _convertId (int id) {
		return id < 10 ? ("0" + id) : id.ToString();
	}

	/// <summary>
	/// Both true gives Rate, only the first gives Later, only the second gives Email, neither gives
	/// None.
	/// </summary>
	protected static string _pushAnswerName (bool value1, bool value2) {
		if (value1) {
			if (value2) {
				return ("Rate");
			} else {
				return ("Later");
			}
		} else {
			if (value2) {
				return ("Email");
			} else {
				return ("None");
			}
		}
	}
}

public class MyGameAnalytics : MyBaseAnalytics, IAnalytics
{
	#region Use
	public void UseHint (int packId, int levelId) {
		Debug.Log("<b>MyGameAnalytics.RemoveHint</b>");
		// A use is logged as a sink of exactly one hint, plus a design event such as
		// HintUsing:03_07 for pack 3, level 7.
		GameAnalyticsSDK.GameAnalytics.NewResourceEvent(
			GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink,
			"Currency", 1, "Hint", "hint");
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent(
			"HintUsing:" + _convertId(packId) + "_" + _convertId(levelId));
	}

	public void BuyHint (int packId, int levelId, int count) {
		Debug.Log("<b>MyGameAnalytics.AddHint </b>" + count);
		// A purchase is a source of count hints, and the design event carries count as its value.
		GameAnalyticsSDK.GameAnalytics.NewResourceEvent(
			GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource,
			"Currency", count, "Hint", "hint");
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent(
			"HintAdd:" + _convertId(packId) + "_" + _convertId(levelId),
			count);
	}

    public void BusinessItem(string currency, int count, string itemType, string itemId, string cartType)
    {
		GameAnalyticsSDK.GameAnalytics.NewBusinessEvent(currency, count, itemType, itemId, cartType);
    }

	public void Notification (bool value1, bool value2) {
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Notification:" + _pushAnswerName(value1, value2));
	}
	#endregion
	/// <summary>
	/// Session start, dispose, screen and generic event calls are accepted and do nothing in this
	/// back end.
	/// </summary>
	public void StartSession () {
	}

	public void Dispose () {
	}

	public void LogScreen (string name) {
	}

	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value) {
	}

	/// <summary>
	/// Time events go out before the completion event; the result's star count is the progression
	/// score.
	/// </summary>
	public void WinLevel (int packId, int levelId, bool isDayMode, LevelResult result) {
		SendTimeDesignEvent(packId, levelId, isDayMode, result);
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(
			GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete,
			 _convertId(packId), _convertId(levelId), result.StarCount);
	}

	public void FailLevel (int packId, int levelId, bool isDayMode, LevelResult result) {
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(
			GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail,
			_convertId(packId), _convertId(levelId), result.StarCount);
	}

	/// <summary>
	/// A reload is reported to the SDK as a failed attempt, the same as FailLevel.
	/// </summary>
	public void ReloadLevel (int packId, int levelId, bool isDayMode, LevelResult result) {
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(
			GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail,
			_convertId(packId), _convertId(levelId), result.StarCount);
	}

	public void StartLevel (int packId, int levelId, bool isDayMode) {
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(
			GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart,
			_convertId(packId), _convertId(levelId));
	}

	/// <summary>
	/// Only gender and birth year reach the SDK, each only when it has a value; true means male.
	/// </summary>
	public void User (int? year, int? minAge, int? maxAge, bool? gender, int? friends_count) {
		GameAnalyticsSDK.GameAnalytics.SetFacebookId(string.Empty);
		if (gender.HasValue)
			GameAnalyticsSDK.GameAnalytics.SetGender((
				gender.Value ? GameAnalyticsSDK.GA_Setup.GAGender.male : GameAnalyticsSDK.GA_Setup.GAGender.female));
		if (year.HasValue)
			GameAnalyticsSDK.GameAnalytics.SetBirthYear(year.Value);
	}

	/// <summary>
	/// TimeStar divides the level time by the stored star count plus one, so a count of zero cannot
	/// divide by zero: a time of 60 with 2 stars sends 20.
	/// </summary>
	static void SendTimeDesignEvent (int packId, int levelId, bool isDayMode, LevelResult result) {
		ModeProgress modeProgress = Progress.GetProgress(packId, levelId, isDayMode);

		GameAnalyticsSDK.GameAnalytics.NewDesignEvent(
			string.Format("TimeStar:{0}:{1}", _convertId(packId), _convertId(levelId)),
			result.LevelTime / (modeProgress.StarCount + 1)
		);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent(
			string.Format("TimeAll:{0}:{1}", _convertId(packId), _convertId(levelId)),
			result.LevelTime
		);
	}
}

public class AnotherAppsOnDevice
{
	/// <summary>
	/// Reports every package as present, whatever name is passed.
	/// </summary>
	public static bool checkPackageAppIsPresent(string package) {
		return true;
	}
}
