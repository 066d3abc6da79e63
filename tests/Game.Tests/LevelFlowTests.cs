using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

public class LevelFlowTests
{
    [Fact]
    public void AWonLevelIsRecordedShownOnTheWinScreenAndNextStartsTheFollowingLevel()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            GameRun.Click(GameRun.Find<UIMainMenu>(), "playButton");
            var hud = GameRun.Find<UIGameMenu>();
            LevelStatistic.Add(ConditionType.star);
            LevelStatistic.Add(ConditionType.star);
            Assert.Equal(Field<Color>(hud, "activeColor"), Field<Image>(hud, "star2").color);
            Assert.Equal(Field<Color>(hud, "passiveColor"), Field<Image>(hud, "star3").color);
            LevelStatistic.Add(ConditionType.star);
            Host.Seconds(3);

            GameController.WinLevel();
            Host.Frame();
            Assert.Equal(UIState.GameWin, UIController.CurrState);
            Assert.Equal(3, GameController.LastResult.StarCount);
            Assert.True(GameController.LastResult.IsMedal);
            Assert.InRange(GameController.LastResult.LevelTime, 2.9f, 3.1f);
            var win = GameRun.Find<UIWinLevel>();
            Assert.True(Field<Animator>(win, "star3").GetBool("isOn"));
            Assert.True(Field<Image>(win, "MedalImage").enabled);
            Assert.Equal("Level 1-1", Field<Text>(win, "packNameText").text);
            Assert.True(Field<Button>(win, "nextButton").interactable);
            Assert.Equal(3, Progress.GetProgress(1, 0, true).StarCount);

            GameRun.Click(win, "nextButton");
            Assert.Equal(1, GameController.CurrLevelId);
            Assert.Equal(UIState.GameMenu, UIController.CurrState);
            Assert.Equal("Level_1_02", Application.loadedLevelName);
            Assert.Equal(0, LevelStatistic.Get(ConditionType.star));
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

            var dontTouch = new ConditionInfo { Type = ConditionType.flag, Value = 2 };
            Assert.True(LevelStatistic.IsMet(dontTouch));
            LevelStatistic.Add(ConditionType.flag);
            Assert.False(LevelStatistic.IsMet(dontTouch));
            Assert.False(LevelStatistic.IsMet(new ConditionInfo { Type = ConditionType.star, Value = 4 }));
            Assert.True(LevelStatistic.IsMet(new ConditionInfo { Type = ConditionType.jump, Value = 3 }));
        });
    }

    [Fact]
    public void PauseStopsTheGameAndRestartFromThePauseMenuLeavesTheLevelUnfinished()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            GameRun.Click(GameRun.Find<UIMainMenu>(), "playButton");
            var reloads = new List<int>();
            GameController.ForceReloadLevelAction += (pack, level, day, result) => reloads.Add(level);
            var hud = GameRun.Find<UIGameMenu>();

            GameRun.Click(hud, "pauseButton");
            Assert.Equal(0, Time.timeScale);
            var pause = GameRun.Find<UIPauseMenu>();
            Assert.Equal("Level 1 - 1", Field<Text>(pause, "nameText").text);
            Assert.False(Field<GameObject>(hud, "inGameMenu").activeSelf);

            GameRun.Click(pause, "continueButton");
            Assert.Equal(1, Time.timeScale);
            Assert.False(pause.gameObject.activeSelf);

            GameRun.Click(hud, "pauseButton");
            GameRun.Click(GameRun.Find<UIPauseMenu>(), "restartButton");
            Assert.Equal(new[] { 0 }, reloads);
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(UIState.GameMenu, UIController.CurrState);

            GameRun.Click(hud, "pauseButton");
            GameRun.Click(GameRun.Find<UIPauseMenu>(), "menuButton");
            Assert.Equal(UIState.LevelMenu, UIController.CurrState);
            Assert.Null(GameController.CurrLevelId);
            Assert.Equal(2, reloads.Count);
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
            LevelStatistic.Add(ConditionType.star);

            GameController.FailLevel();

            Assert.Equal(1, failed.StarCount);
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

            Assert.True(Field<Animator>(condition, "animator").GetBool("isOn"));
            Assert.False(Field<Animator>(message, "animator").GetBool("isOn"));
            Assert.Equal(0, Time.timeScale);

            GameRun.Click(condition, "closeButton");
            Host.Seconds(0.5f);
            Assert.False(Field<Animator>(message, "animator").GetBool("isOn"));
            Host.Seconds(0.6f);
            Assert.True(Field<Animator>(message, "animator").GetBool("isOn"));

            GameRun.Click(message, "closeButton");
            Host.Seconds(1.1f);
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
            Progress.SetProgress(1, 2, true, 2, false);
            GameController.Start(1, 2);
            UIController.CurrState = UIState.GameMenu;
            Host.Frame();
            var goals = GameRun.Find<UIConditionList>();
            Assert.Equal("Collect all 3 stars", Field<Text>(Field<object>(goals, "first"), "description").text);
            Assert.Equal("Make 4 jumps or less", Field<Text>(Field<object>(goals, "second"), "description").text);

            GameController.Pause(true);
            Host.Frame();
            var medal = GameRun.Find<UIMedalCondition>();
            Assert.Equal("Jump 4", Field<Text>(medal, "textJump").text);
            Assert.False(Field<GameObject>(medal, "conditionTime").activeSelf);
            Assert.True(Field<GameObject>(GameRun.Find<UIConditionChecker>(), "conditionNone").activeSelf);
            var stars = GameRun.Find<UICurrLevelStarProgress>();
            Assert.True(Field<Button>(stars, "second").interactable);
            Assert.False(Field<Button>(stars, "third").interactable);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void OpeningTheLastPackWithEveryPackPassedCongratulatesOnce()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            for (int pack = 1; pack <= 4; pack++) Progress.SetProgress(pack, PacksInfo.GetInfo(pack).Levels.Count - 1, true, 1, false);
            var congratulation = Field<Animator>(GameRun.Find<UICongratulationPopUp>(), "animator");

            GameController.SetId(4);
            UIController.CurrState = UIState.LevelMenu;
            Assert.True(congratulation.GetBool("isOn"));
            Assert.True(GameRun.Find<UILevelMenu>().gameObject.activeSelf);
        });
    }
}
