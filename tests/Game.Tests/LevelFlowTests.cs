/*
 * Plays whole levels in the booted game. GameRun.NewInstall boots on an empty data folder; the
 * tests then either click menu buttons or call GameController directly, and feed trigger messages
 * to the ball through Touch. Results are read back from GameController, the saved Progress and the
 * serialized fields of the menus, win screen, pause menu and popups. Host.Seconds and Host.Frame
 * advance game time, so delays are checked by waiting a little less and a little more than them.
 * Most tests end by checking that the host logged no exceptions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

public class LevelFlowTests
{
    /// <summary>The engine's message for the ball entering a trigger.</summary>
    static void Touch(Component trigger, Component ball)
    {
        // The first argument receives the message and the second supplies the collider, so
        // Touch(ball, finish) tells the ball it entered the finish.
        trigger.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
    }

    [Fact]
    public void AWonLevelIsRecordedShownOnTheWinScreenAndNextStartsTheFollowingLevel()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            // The play button starts pack 1, level index 0, shown below as "Level 1-1".
            GameRun.Click(GameRun.Find<UIMainMenu>(), "playButton");
            var hud = GameRun.Find<UIGameMenu>();
            var ball = GameRun.Find<Sytatro.Player>();
            var stars = Object.FindObjectsOfType<Star>();
            GameController.SetLevelHinted();
            PlayerTests.Aim(1.5f, 1.5f);
            Touch(stars[0], ball);
            Touch(stars[1], ball);
            // After two of the three stars, the HUD shows the second star in the active colour and
            // the third still in the passive one.
            Assert.Equal(Field<Color>(hud, "activeColor"), Field<Image>(hud, "star2").color);
            Assert.Equal(Field<Color>(hud, "passiveColor"), Field<Image>(hud, "star3").color);
            Touch(stars[2], ball);
            Host.Frame();
            // Collected stars are gone from the scene one frame later.
            Assert.Empty(Object.FindObjectsOfType<Star>());
            Host.Seconds(2);

            Touch(ball, ball.transform.parent.Find("Finish"));
            Host.Seconds(1);
            Assert.Equal(UIState.GameWin, UIController.CurrState);
            Assert.Equal(3, GameController.LastResult.StarCount);
            Assert.True(GameController.LastResult.IsMedal);
            // LevelTime comes to about 3 s: the 2 s waited before touching the finish plus the 1 s
            // after it.
            Assert.InRange(GameController.LastResult.LevelTime, 2.9f, 3.2f);
            var win = GameRun.Find<UIWinLevel>();
            Assert.True(Field<Animator>(win, "star3").GetBool("isOn"));
            Assert.True(Field<Image>(win, "MedalImage").enabled);
            // The title shows the pack and the level index plus one, so index 0 of pack 1 reads
            // "Level 1-1".
            Assert.Equal("Level 1-1", Field<Text>(win, "packNameText").text);
            Assert.True(Field<Button>(win, "nextButton").interactable);
            // Progress for pack 1, level 0 now holds the 3 stars of this run.
            Assert.Equal(3, Progress.GetProgress(1, 0, true).StarCount);
            Assert.NotNull(MNPopUps.Open);

            GameRun.Click(win, "nextButton");
            // Next moves to level index 1, whose scene is "Level_1_02". It also clears the hint
            // flag set before the win, and the star count starts again from 0.
            Assert.Equal(1, GameController.CurrLevelId);
            Assert.False(GameController.LevelIsHinted);
            Assert.Equal(UIState.GameMenu, UIController.CurrState);
            Assert.Equal("Level_1_02", Application.loadedLevelName);
            Assert.Equal(0, LevelStatistic.Get(ConditionType.star));
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void APacksLastLevelHasNoNextAndABonusLevelNoMedal()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            // The last level index of pack 1, started and won directly without playing it.
            int last = PacksInfo.GetInfo(1).Levels.Count - 1;
            GameController.Start(1, last);
            GameController.WinLevel();
            var win = GameRun.Find<UIWinLevel>();
            Assert.False(Field<Button>(win, "nextButton").interactable);

            UIController.CurrState = UIState.GameMenu;
            // With the next button removed, the win screen must still show the next result without
            // throwing; this is checked at the end.
            SceneBuilder.Set(win, "nextButton", null);
            GameController.Start(0, 0);
            for (int i = 0; i < 3; i++) LevelStatistic.Add(ConditionType.star);
            // Pack 0 with all 3 stars still gives no medal.
            GameController.WinLevel();
            Assert.False(GameController.LastResult.IsMedal);
            // Level index 0 of pack 0 is titled "Level 0-1".
            Assert.Equal("Level 0-1", Field<Text>(win, "packNameText").text);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void AMedalNeedsEveryGoalOfTheLevel()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            GameController.Start(1, 0);
            Host.Frame();
            LevelStatistic.Add(ConditionType.star);
            LevelStatistic.Add(ConditionType.star);
            LevelStatistic.Add(ConditionType.star);
            for (int i = 0; i < 3; i++) LevelStatistic.Add(ConditionType.jump);
            GameController.WinLevel();
            Assert.False(GameController.LastResult.IsMedal);

            // A flag goal of Value 2 is met while no flag is counted and broken by the first one,
            // although the count is still below 2.
            var dontTouch = new ConditionInfo { Type = ConditionType.flag, Value = 2 };
            Assert.True(LevelStatistic.IsMet(dontTouch));
            LevelStatistic.Add(ConditionType.flag);
            Assert.False(LevelStatistic.IsMet(dontTouch));
            // A star goal of 4 is not met with 3 stars counted.
            Assert.False(LevelStatistic.IsMet(new ConditionInfo { Type = ConditionType.star, Value = 4 }));
            // A jump goal of 3 is still met with exactly 3 jumps counted.
            Assert.True(LevelStatistic.IsMet(new ConditionInfo { Type = ConditionType.jump, Value = 3 }));
        });
    }

    [Fact]
    public void PauseStopsTheGameRestartKeepsTheLevelsHintAndALeftLevelReportsNoWin()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            GameRun.Click(GameRun.Find<UIMainMenu>(), "playButton");
            var reloads = new List<int>();
            // Records the level index of every forced reload: restart and leaving to the menu each
            // add one.
            GameController.ForceReloadLevelAction += (pack, level, day, result) => reloads.Add(level);
            var hud = GameRun.Find<UIGameMenu>();

            GameRun.Click(hud, "pauseButton");
            // Pausing stops time (timeScale 0) and hides the in-game menu.
            Assert.Equal(0, Time.timeScale);
            var pause = GameRun.Find<UIPauseMenu>();
            // The pause menu titles the level with spaces around the dash, unlike the win screen's
            // "Level 1-1".
            Assert.Equal("Level 1 - 1", Field<Text>(pause, "nameText").text);
            Assert.False(Field<GameObject>(hud, "inGameMenu").activeSelf);

            GameRun.Click(pause, "continueButton");
            Assert.Equal(1, Time.timeScale);
            Assert.False(pause.gameObject.activeSelf);

            GameController.SetLevelHinted();
            GameRun.Click(hud, "pauseButton");
            GameRun.Click(GameRun.Find<UIPauseMenu>(), "restartButton");
            // Restart reloads level index 0 once, restores normal time and keeps the hint flag set
            // before it.
            Assert.Equal(new[] { 0 }, reloads);
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(UIState.GameMenu, UIController.CurrState);
            Assert.True(GameController.LevelIsHinted);
            Assert.False(Field<GameObject>(hud, "inGameMenu").activeSelf);

            GameRun.Click(hud, "pauseButton");
            GameRun.Click(GameRun.Find<UIPauseMenu>(), "menuButton");
            // Leaving through the menu button goes to the level menu, clears the current level,
            // reloads once more and clears the hint.
            Assert.Equal(UIState.LevelMenu, UIController.CurrState);
            Assert.Null(GameController.CurrLevelId);
            Assert.Equal(2, reloads.Count);
            Assert.False(GameController.LevelIsHinted);
            var ball = GameRun.Find<Sytatro.Player>();
            Touch(ball, ball.transform.parent.Find("Finish"));
            // After 1.1 s, longer than the 1 s the win took in the first test, there is still no
            // win screen and the level stays Opened in the progress.
            Host.Seconds(1.1f);
            Assert.Equal(UIState.LevelMenu, UIController.CurrState);
            Assert.Equal(ModeState.Opened, Progress.GetProgress(1, 0, true).State);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void AFailIsReportedWithTheLevelsResult()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            GameController.Start(1, 2);
            Host.Frame();
            LevelResult failed = null;
            GameController.FailLevelAction += (pack, level, day, result) => failed = result;
            // One star is counted before the fail, and the result passed to FailLevelAction
            // carries it.
            LevelStatistic.Add(ConditionType.star);

            GameController.FailLevel();

            Assert.Equal(1, failed.StarCount);
            // After the fail, the day mode of pack 1, level 2 is Blocked.
            Assert.Equal(ModeState.Blocked, Progress.GetProgress(1, 2).DayMode.State);
        });
    }

    [Fact]
    public void PopUpsShowOneAtATimeInOrderAndPauseTheGameMeanwhile()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            var message = GameRun.Find<UIMessagePopUp>();
            var condition = GameRun.Find<UIConditionPopUp>();
            UIPopUpManager.AddMessage(new UIPopUpMessage(PopUpType.Condition));
            UIPopUpManager.AddMessage(new UIPopUpMessage(PopUpType.NewPackOpenned, new Dictionary<string, object> { { "text", "Pack" } }));

            // The condition popup, queued first, is open while the message popup waits behind it.
            Assert.True(Field<Animator>(condition, "animator").GetBool("isOn"));
            Assert.False(Field<Animator>(message, "animator").GetBool("isOn"));
            // Time stays stopped while any popup is open.
            Assert.Equal(0, Time.timeScale);

            GameRun.Click(condition, "closeButton");
            // The queued message opens between 0.5 s and 1.1 s after the condition popup is
            // closed.
            Host.Seconds(0.5f);
            Assert.False(Field<Animator>(message, "animator").GetBool("isOn"));
            Host.Seconds(0.6f);
            Assert.True(Field<Animator>(message, "animator").GetBool("isOn"));

            GameRun.Click(message, "closeButton");
            Host.Seconds(1.1f);
            // Normal time returns once the last queued popup has closed.
            Assert.Equal(1, Time.timeScale);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void TheLevelsGoalsAndMedalShowInTheHudAndThePauseMenu()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            // With this progress stored for pack 1, level 2, the pause menu's star row enables its
            // second button but not its third.
            Progress.SetProgress(1, 2, true, 2, false);
            GameController.Start(1, 2);
            UIController.CurrState = UIState.GameMenu;
            Host.Frame();
            var goals = GameRun.Find<UIConditionList>();
            // The HUD lists this level's two goals, each as a localized description.
            Assert.Equal("Collect all 3 stars", Field<Text>(Field<object>(goals, "first"), "description").text);
            Assert.Equal("Make 4 jumps or less", Field<Text>(Field<object>(goals, "second"), "description").text);

            GameController.Pause(true);
            Host.Frame();
            var medal = GameRun.Find<UIMedalCondition>();
            // The medal panel shows only a jump condition of 4 and hides the time condition, and
            // the condition checker shows its none state.
            Assert.Equal("Jump 4", Field<Text>(medal, "textJump").text);
            Assert.False(Field<GameObject>(medal, "conditionTime").activeSelf);
            Assert.True(Field<GameObject>(GameRun.Find<UIConditionChecker>(), "conditionNone").activeSelf);
            var stars = GameRun.Find<UICurrLevelStarProgress>();
            Assert.True(Field<Button>(stars, "second").interactable);
            Assert.False(Field<Button>(stars, "third").interactable);

            // A goal of 2 stars has no description (only the goal of all 3 has one): its slot is hidden.
            GameController.Pause(false);
            // Going to the level menu and back to the game menu makes the HUD read the goals again
            // after the changed value.
            UIController.CurrState = UIState.LevelMenu;
            GameController.CurrLevelInfo.DayMode.Conditions[0].Value = 2;
            UIController.CurrState = UIState.GameMenu;
            Assert.False(Field<GameObject>(Field<object>(goals, "first"), "root").activeSelf);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void ReturningToTheLastPackWithEveryPackPassedCongratulatesOnce()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            var congratulation = Field<Animator>(GameRun.Find<UICongratulationPopUp>(), "animator");
            // Pack 4 is the last pack, since ids run 0 to 4.
            GameController.SetId(4);
            UIController.CurrState = UIState.LevelMenu;
            Assert.False(congratulation.GetBool("isOn"));
            UIController.CurrState = UIState.PackMenu;
            // Marks packs 1 to 4 as played through their last level; pack 0 is left as it is.
            for (int pack = 1; pack <= 4; pack++) Progress.SetProgress(pack, PacksInfo.GetInfo(pack).Levels.Count - 1, true, 1, false);

            UIController.CurrState = UIState.LevelMenu;
            // The congratulation opens over the level menu, which stays active.
            Assert.True(congratulation.GetBool("isOn"));
            Assert.True(GameRun.Find<UILevelMenu>().gameObject.activeSelf);
            GameRun.Click(GameRun.Find<UICongratulationPopUp>(), "closeButton");
            Host.Seconds(1.1f);
            UIController.CurrState = UIState.PackMenu;
            UIController.CurrState = UIState.LevelMenu;
            // After it has been closed once, another return to the last pack does not show it
            // again.
            Assert.False(congratulation.GetBool("isOn"));
        });
    }
}
