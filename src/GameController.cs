using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Level flow: the current pack and level, starting a level, its win or failure, leaving it, pausing, and the
/// level's hint flag, which holds until another level or none is current. Day mode is the only mode played, so a
/// night mode is no next level.
/// </summary>
public static class GameController
{
    private static bool isPaused;

    public static int? CurrPackId { get; private set; }
    public static int? CurrLevelId { get; private set; }
    public static LevelResult LastResult { get; private set; }
    public static bool LevelIsHinted { get; private set; }

    public static event Action<int?, int?> ActionUpdateCurrId;
    public static event Action<int, int, bool> StartLevelAction;
    public static event Action<int, int, bool, LevelResult> WinLevelAction;
    public static event Action<int, int, bool, LevelResult> FailLevelAction;
    public static event Action<int, int, bool, LevelResult> ForceReloadLevelAction;
    public static event Action<bool> ActionLevelIsHinted;

    public static PackInfo CurrPackInfo
    {
        get { return CurrPackId.HasValue ? PacksInfo.GetInfo(CurrPackId.Value) : null; }
    }

    public static PackProgress CurrPackProgress
    {
        get { return CurrPackId.HasValue ? Progress.GetProgress(CurrPackId.Value) : null; }
    }

    public static LevelInfo CurrLevelInfo
    {
        get { return CurrPackInfo != null && CurrLevelId.HasValue ? CurrPackInfo.GetInfo(CurrLevelId.Value) : null; }
    }

    public static LevelProgress CurrLevelProgress
    {
        get { return CurrPackId.HasValue && CurrLevelId.HasValue ? Progress.GetProgress(CurrPackId.Value, CurrLevelId.Value) : null; }
    }

    public static bool HaveNextLevel
    {
        get
        {
            int nextLevelId;
            return CurrPackId.HasValue && CurrLevelId.HasValue && NextOpenedDayLevel(out nextLevelId);
        }
    }

    /// <summary>
    /// Chooses a pack; no level is current until one starts.
    /// </summary>
    public static void SetId(int id)
    {
        SetId(id, null);
    }

    /// <summary>
    /// Loads the level's scene; the level time runs from that load.
    /// </summary>
    public static void Start(int packId, int levelId)
    {
        Pause(false);
        SetId(packId, levelId);
        LevelStatistic.Reset();
        Application.LoadLevel(CurrLevelInfo.DayMode.SceneName);
        if (StartLevelAction != null) StartLevelAction(packId, levelId, true);
    }

    /// <summary>
    /// Records the result (a medal when every goal of a star-based pack's level is met), shows the win screen and
    /// asks for a rating. A level that was left reports no win.
    /// </summary>
    public static void WinLevel()
    {
        if (CurrLevelInfo == null) return;
        // The result first: it also counts the level's time, which a time goal checks.
        LevelResult result = CurrentResult();
        bool isMedal = CurrPackInfo.IsStarBase && CurrLevelInfo.DayMode.Conditions.All(LevelStatistic.IsMet);
        LastResult = new LevelResult(result.StarCount, result.LevelTime, isMedal);
        Progress.SetProgress(CurrPackId.Value, CurrLevelId.Value, true, LastResult.StarCount, LastResult.IsMedal);
        if (WinLevelAction != null) WinLevelAction(CurrPackId.Value, CurrLevelId.Value, true, LastResult);
        UIController.CurrState = UIState.GameWin;
        NotificationManager.ShowRatePopUp();
    }

    public static void FailLevel()
    {
        if (FailLevelAction != null) FailLevelAction(CurrPackId.Value, CurrLevelId.Value, true, CurrentResult());
    }

    /// <summary>
    /// force: the level is left unfinished (pause menu, restart pop-up), which is reported.
    /// </summary>
    public static void ReloadLevel(bool force = false)
    {
        Leave(force);
        Start(CurrPackId.Value, CurrLevelId.Value);
        UIController.CurrState = UIState.GameMenu;
    }

    public static void NextLevel(bool force = false)
    {
        int nextLevelId;
        if (NextOpenedDayLevel(out nextLevelId))
        {
            Leave(force);
            Start(CurrPackId.Value, nextLevelId);
            UIController.CurrState = UIState.GameMenu;
        }
    }

    public static void OpenMenu(bool force)
    {
        Leave(force);
        SetId(CurrPackId.Value, null);
        UIController.CurrState = UIState.LevelMenu;
    }

    /// <summary>
    /// Stops or resumes the game and shows the pause menu or the in-game menu.
    /// </summary>
    public static void Pause(bool value)
    {
        isPaused = value;
        Time.timeScale = value ? 0 : 1;
        UIGameMenu menu = UnityEngine.Object.FindObjectOfType<UIGameMenu>();
        if (menu != null) menu.Pause(value);
    }

    /// <summary>
    /// Stops the game behind a pop-up, or resumes it, unless the player paused it.
    /// </summary>
    public static void TryPause(bool value)
    {
        if (!isPaused) Time.timeScale = value ? 0 : 1;
    }

    public static void SetLevelHinted()
    {
        SetHinted(true);
    }

    public static void SetLevelUnhinted()
    {
        SetHinted(false);
    }

    private static void SetHinted(bool value)
    {
        LevelIsHinted = value;
        if (ActionLevelIsHinted != null) ActionLevelIsHinted(value);
    }

    private static void SetId(int? packId, int? levelId)
    {
        if (packId != CurrPackId || levelId != CurrLevelId) SetHinted(false);
        CurrPackId = packId;
        CurrLevelId = levelId;
        if (ActionUpdateCurrId != null) ActionUpdateCurrId(packId, levelId);
    }

    /// <summary>
    /// The opened level after the current one; a night mode is no next level.
    /// </summary>
    private static bool NextOpenedDayLevel(out int nextLevelId)
    {
        nextLevelId = 0;
        bool nextIsDayMode = true;
        return Progress.GetNextOpenedMode(CurrPackId.Value, CurrLevelId.Value, true, ref nextLevelId, ref nextIsDayMode) && nextIsDayMode;
    }

    private static void Leave(bool force)
    {
        Pause(false);
        if (force && ForceReloadLevelAction != null) ForceReloadLevelAction(CurrPackId.Value, CurrLevelId.Value, true, CurrentResult());
    }

    private static LevelResult CurrentResult()
    {
        float time = Time.timeSinceLevelLoad;
        LevelStatistic.Set(ConditionType.time, (int)time);
        return new LevelResult(LevelStatistic.Get(ConditionType.star), time, false);
    }
}
