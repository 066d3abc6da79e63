/*
 * Forwards level lifecycle events from GameController's static events to GameAnalytics as
 * progression events. Start subscribes four static handlers and OnDestroy removes the same four,
 * so analytics stop once this component is destroyed. Each event is keyed by "Pack N" and "Level
 * M" plus a metric label.
 */
using UnityEngine;

using GameAnalyticsSDK;
using GAProgressionStatus = GameAnalyticsSDK.GA_Progression.GAProgressionStatus;

public class MyAnalytics : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Each live instance adds its own subscription of these static handlers, so events are
        // sent once per subscribed instance.
        GameController.WinLevelAction += WinLevelHandler;
        GameController.FailLevelAction += FailLevelHandler;
        GameController.ForceReloadLevelAction += ForceReloadLevelHandler;
        GameController.StartLevelAction += HandleStartLevel;
    }

    void OnDestroy()
    {
        // These must mirror Start. Otherwise the static events keep invoking handlers after the
        // object is gone.
        GameController.WinLevelAction -= WinLevelHandler;
        GameController.FailLevelAction -= FailLevelHandler;
        GameController.ForceReloadLevelAction -= ForceReloadLevelHandler;
        GameController.StartLevelAction -= HandleStartLevel;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    static void WinLevelHandler(int pack, int level, bool isDayMode, LevelResult result)
    {
        // A win sends three events, one per metric. For example, pack 2, level 5 with 3 stars
        // sends Complete under "Pack 2"/"Level 5"/"Stars" with score 3.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.GAProgressionStatusComplete, "Pack " + pack, "Level " + level, "Stars", result.StarCount);
        // The medal flag is sent as score 1 or 0.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.GAProgressionStatusComplete, "Pack " + pack, "Level " + level, "Medal", result.IsMedal?1:0);
        // The cast drops the fractional part of the level time, so 12.9 is sent as 12.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.GAProgressionStatusComplete, "Pack " + pack, "Level " + level, "Time", (int)result.LevelTime);
    }

    static void FailLevelHandler(int pack, int level, bool isDayMode, LevelResult result)
    {
        // This sends the same three metrics as a win but with Fail status, so failures sit under
        // the same pack and level path.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.GAProgressionStatusFail, "Pack " + pack, "Level " + level, "Stars", result.StarCount);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.GAProgressionStatusFail, "Pack " + pack, "Level " + level, "Medal", result.IsMedal?1:0);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.GAProgressionStatusFail, "Pack " + pack, "Level " + level, "Time", (int)result.LevelTime);
    }

    /// <summary>
    /// No event is sent, so forced reloads leave no progression record.
    /// </summary>
    static void ForceReloadLevelHandler(int pack, int level, bool isDayMode, LevelResult result)
    {
    }

    static void HandleStartLevel(int packId, int levelId, bool isDayMode)
    {
        // A start carries a fixed score of 0 under the "LevelStart" label.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.GAProgressionStatusStart, "Pack " + packId, "Level " + levelId, "LevelStart", 0);
    }
}
