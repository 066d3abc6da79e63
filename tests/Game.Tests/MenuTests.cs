/*
 * Drives the menu screens with simulated button clicks on a fresh install. It checks the resulting
 * UIController state, the loaded level, pop-up animator flags and label texts. Each test runs
 * inside GameRun.Launch and starts with GameRun.NewInstall. Tests often set UIController.CurrState
 * directly to reach the screen under test instead of clicking through. Private fields are read
 * with the statically imported Field helper, so renaming a serialized field in a menu class breaks
 * these tests. Every test ends by asserting that Host.Exceptions is empty, so any exception logged
 * along the way fails it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

public class MenuTests
{
    [Fact]
    public void PlayStartsTheLastOpenedLevelOnAFirstRunThenOpensThePackMenuAndSettingsLeadsBack()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            var main = GameRun.Find<UIMainMenu>();

            // On a fresh install the first Play goes straight into level 1-01 rather than the pack
            // menu.
            GameRun.Click(main, "playButton");
            Assert.Equal(UIState.GameMenu, UIController.CurrState);
            Assert.Equal("Level_1_01", Application.loadedLevelName);

            // The first click left the game in GameMenu, so MainMenu is forced back to press the
            // same button again; a level has now been opened, so Play leads to the pack menu
            // instead.
            UIController.CurrState = UIState.MainMenu;
            GameRun.Click(main, "playButton");
            Assert.Equal(UIState.PackMenu, UIController.CurrState);

            UIController.CurrState = UIState.MainMenu;
            GameRun.Click(main, "settingButton");
            Assert.Equal(UIState.Settings, UIController.CurrState);
            // The back button is found by object name as a sibling of the sound setting panel, so
            // renaming that object breaks this line.
            GameRun.Find<UISoundSetting>().transform.parent.Find("BackButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(UIState.MainMenu, UIController.CurrState);
            var sounds = GameRun.Find<UISounds>();
            // The click sound must be the last clip played through the effect source, so any later
            // one-shot fails this check.
            Assert.Same(Field<AudioClip>(sounds, "buttonClickSound"), Field<AudioSource>(sounds, "effectSource").LastOneShot);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void TheCongratulationAndConditionPopUpsOpenFromTheirButtons()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            UIController.CurrState = UIState.PackMenu;
            GameRun.Find<UIOpenMore>().GetComponent<Button>().onClick.Invoke();
            var congratulation = GameRun.Find<UICongratulationPopUp>();
            // Visibility of the pop-ups is read from their Animator's isOn flag.
            Assert.True(Field<Animator>(congratulation, "animator").GetBool("isOn"));
            GameRun.Click(congratulation, "closeButton");
            // Time is advanced after each close so the next pop-up is opened only after the first
            // has had time to finish.
            Host.Seconds(1.1f);

            GameController.Start(1, 1);
            UIController.CurrState = UIState.GameMenu;
            GameRun.Find<UIOpenPopUpCondition>().GetComponent<Button>().onClick.Invoke();
            var popUp = GameRun.Find<UIConditionPopUp>();
            Assert.True(Field<Animator>(popUp, "animator").GetBool("isOn"));
            var goals = popUp.GetComponentInChildren<UIConditionList>();
            // Level 1-1 has two goals: the first shows 3, the second shows 00 and 25, and the plus
            // sign between them is visible.
            Assert.Equal("3", Field<Text>(Field<object>(goals, "first"), "number").text);
            Assert.Equal(new[] { "00", "25" }, new[] { "number", "addNumber" }.Select(f => Field<Text>(Field<object>(goals, "second"), f).text));
            Assert.True(Field<GameObject>(goals, "plus").activeSelf);

            GameRun.Click(popUp, "closeButton");
            Host.Seconds(1.1f);
            // Level 0-0 has a single goal, so reopening the pop-up must hide the second goal row
            // and the plus sign; the goals component found earlier is reused and refilled.
            GameController.Start(0, 0);
            GameRun.Find<UIOpenPopUpCondition>().GetComponent<Button>().onClick.Invoke();
            Assert.False(Field<GameObject>(Field<object>(goals, "second"), "root").activeSelf);
            Assert.False(Field<GameObject>(goals, "plus").activeSelf);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void PackMenuShowsEachPacksProgressAndLockAndOpensAnOpenPack()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            UIController.CurrState = UIState.PackMenu;
            Host.Frame();
            var menu = GameRun.Find<UIPackMenu>();
            // Sorting by packId makes index i hold pack i: pack 0 is locked behind login, pack 1
            // is open and pack 2 needs 15 stars.
            var buttons = Object.FindObjectsOfType<UIPackButton>().OrderBy(b => Field<int>(b, "packId")).ToArray();

            Assert.True(Field<Button>(buttons[1], "playButton").interactable);
            Assert.False(Field<Button>(buttons[2], "playButton").interactable);
            Assert.Equal("15 stars to unlock", Field<Text>(buttons[2], "_moreStarNeed").text);
            Assert.Equal("Log in to Facebook to unlock", Field<Text>(buttons[0], "_moreStarNeed").text);
            // The pager starts on the first page, so the left arrow is disabled there.
            Assert.False(Field<Button>(menu, "leftButton").interactable);

            GameRun.Click(menu, "rightButton");
            // One step right shows pack 1: no stars out of 30, which fits ten levels at three
            // stars each, and the second counter dot is active.
            Assert.Equal("0 / 30", Field<Text>(menu, "stars").text);
            Assert.Equal("1. Tutorial", Field<Text>(menu, "packName").text);
            Assert.True(Field<Button>(menu, "leftButton").interactable);
            var dots = Field<Image[]>(GameRun.Find<UICounter>(), "images");
            Assert.Same(Field<Sprite>(GameRun.Find<UICounter>(), "activeSprite"), dots[1].sprite);
            Assert.Same(Field<Sprite>(GameRun.Find<UICounter>(), "passiveSprite"), dots[0].sprite);

            GameRun.Click(buttons[1], "playButton");
            Assert.Equal(1, GameController.CurrPackId);
            Assert.Equal(UIState.LevelMenu, UIController.CurrState);

            var pager = Field<FixedScrollRect>(menu, "rect");
            // After the menu is destroyed and a frame passes, SetId must not move its pager, which
            // stays on step 1, and nothing may throw.
            Object.Destroy(menu.gameObject);
            Host.Frame();
            GameController.SetId(3);
            Assert.Equal(1, pager.CurrHorizontalStep);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void LevelMenuBuildsAButtonPerLevelOverFramesAndAnOpenLevelStarts()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            // Level 1-0 is passed with two stars and no medal, so levels 0 and 1 of pack 1 are
            // open.
            Progress.SetProgress(1, 0, true, 2, false);
            GameController.SetId(1);
            UIController.CurrState = UIState.LevelMenu;
            // After three frames the first grid holds between one and nine buttons, which shows
            // the buttons are created over several frames.
            Host.Frames(3);
            Assert.InRange(Field<RectTransform[]>(GameRun.Find<UILevelMenu>(), "gridRoots")[0].childCount, 1, 9);

            Host.Frames(10);
            var levels = Object.FindObjectsOfType<UILevelButton>();
            // Pack 1 has ten levels; with two open, eight buttons stay non-interactable.
            Assert.Equal(10, levels.Length);
            // Buttons are labelled from 1, so label 1 is level id 0, as the CurrLevelId check
            // after the click shows.
            var first = levels.Single(b => Field<Text>(b, "_name").text == "1");
            Assert.True(first.GetComponent<Button>().interactable);
            Assert.Same(Field<Sprite>(first, "starTwo"), Field<Image>(first, "starImage").sprite);
            Assert.Equal(8, levels.Count(b => !b.GetComponent<Button>().interactable));

            first.GetComponent<Button>().onClick.Invoke();
            Host.Frame();
            Assert.Equal(0, GameController.CurrLevelId);
            Assert.Equal(UIState.GameMenu, UIController.CurrState);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void BonusMenuListsThePlayedAndOpenBonusLevelsAndTheCrownsTheOthersNeed()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            // Bonus level 0-0 is passed with three stars; pack 0 shows five buttons because it
            // starts with levels 0-4 open.
            Progress.SetProgress(0, 0, true, 3, false);
            GameController.SetId(0);
            UIController.CurrState = UIState.LevelMenu;
            Host.Frames(10);

            Assert.Equal(5, Object.FindObjectsOfType<UILevelButton>().Length);
            var panel = GameRun.Find<UIBonusLevelPanel>();
            // The bonus panel hides its first root and shows the second, which names the crowns
            // still needed for the next bonus levels.
            Assert.False(Field<GameObject[]>(panel, "roots")[0].activeSelf);
            Assert.True(Field<GameObject[]>(panel, "roots")[1].activeSelf);
            Assert.Equal("16 crowns to unlock!", Field<Text[]>(panel, "texts")[1].text);

            // Passing every level of every star-based pack with a medal gives the full medal
            // count, which opens all 25 bonus levels.
            PacksInfo.PackInfo.Where(pack => pack.IsStarBase).ToList().ForEach(pack => pack.Levels.ForEach(level => Progress.SetProgress(pack.Id, level.Id, true, 3, true)));
            UIController.CurrState = UIState.PackMenu;
            // Passing through PackMenu back into LevelMenu makes the level menu rebuild with the
            // new progress.
            UIController.CurrState = UIState.LevelMenu;
            Host.Frames(30);
            var buttons = Object.FindObjectsOfType<UILevelButton>();
            Assert.Equal(25, buttons.Length);
            // Label 21 is bonus level id 20.
            buttons.Single(b => Field<Text>(b, "_name").text == "21").GetComponent<Button>().onClick.Invoke();
            Host.Frame();
            Assert.Equal(20, GameController.CurrLevelId);
            Assert.Equal(UIState.GameMenu, UIController.CurrState);
            Assert.Empty(Host.Exceptions);
        });
    }
}
