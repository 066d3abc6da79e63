/*
 * Checks the game's outward effects: analytics events recorded by GameAnalytics, URLs opened
 * through Host, the rate dialog answered through MNPopUps, and notifications scheduled on pause
 * and quit. It also covers the banner after a purchase and the training overlay. Each test runs
 * inside GameRun.Launch from a new install and reads the recorded lists afterwards. The order of
 * calls matters: state is set before a screen is entered, and answers are given after the dialog
 * is shown.
 */
using System;
using System.Linq;
using GameAnalyticsSDK;
using SA.Android.Notifications;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

public class ServicesTests
{
    [Fact]
    public void PlayingALevelSendsItsProgressionEvents()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            GameController.Start(1, 0);
            Host.Frame();
            GameController.WinLevel();
            // Winning first and then reloading makes one run record start, complete and fail
            // events.
            GameController.ReloadLevel(true);

            var recorded = GameAnalytics.Recorded;
            // Each step is recorded twice, in a short zero-padded form and in a named form;
            // Stars:0 because no star was added.
            Assert.Contains("Progression:Start:01:00", recorded);
            Assert.Contains("Progression:Start:Pack 1:Level 0:LevelStart:0", recorded);
            Assert.Contains("Progression:Complete:01:00:0", recorded);
            Assert.Contains("Progression:Complete:Pack 1:Level 0:Stars:0", recorded);
            Assert.Contains("Progression:Fail:01:00:0", recorded);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void FacebookLoginOpensPackZeroAndTheButtonsFollow()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            UIController.CurrState = UIState.Settings;
            var login = GameRun.Find<UIButtonLoginToFacebook>().GetComponent<Button>();
            // Pack 0 and the login button are both closed before logging in.
            Assert.False(Progress.GetProgress(0).IsOpen);
            Assert.False(login.interactable);

            var facebook = GameRun.Find<UIFacebook>();
            // The first click logs in, which opens pack 0 and enables the button; the second only
            // opens the page, so exactly one URL is recorded.
            GameRun.Click(facebook, "fbButton");
            Assert.True(Progress.GetProgress(0).IsOpen);
            Assert.True(login.interactable);

            GameRun.Click(facebook, "fbButton");
            Assert.Equal(new[] { GameInfo.facebookOpenPage }, Host.OpenedUrls);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void LinkButtonsOpenTheirLinksAndTheDeviceIdIsShown()
    {
        GameRun.Launch(() =>
        {
            // The platform is set before the install, so the scene starts as on Android.
            Host.Platform = RuntimePlatform.Android;
            GameRun.NewInstall();
            UIController.CurrState = UIState.Settings;
            GameRun.Find<UIButtonURLFacebookPage>().GetComponent<Button>().onClick.Invoke();
            GameRun.Find<UIButtonURLLinkToPaidVersion>().GetComponent<Button>().onClick.Invoke();
            GameRun.Find<UIButtonURL>().GetComponent<Button>().onClick.Invoke();

            // The three links must open in the order the buttons were pressed.
            Assert.Equal(new[] { GameInfo.facebookOpenPage, GameInfo.LinkToPaid, GameInfo.linkToOpenRateApp }, Host.OpenedUrls);
            Assert.Equal("ID : " + SystemInfo.deviceUniqueIdentifier, GameRun.Find<UIDeviceId>().GetComponent<Text>().text);
        });
    }

    [Fact]
    public void EachRateDialogAnswerSetsItsFlagLinkAndResult()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            var analytics = GameRun.Find<Analytics>();
            UnityEngine.Object.DestroyImmediate(analytics);
            GameRun.Find<DontDestroyOnLoad>().gameObject.AddComponent<Analytics>();
            // Each path holds the first answer, the second answer, the expected isNotNeedRateApp
            // value, the expected URL or none, and the result name sent as a design event.
            var paths = new[]
            {
                (MNDialogResult.YES, MNDialogResult.YES, true, GameInfo.linkToOpenRateApp, "Rate"),
                (MNDialogResult.YES, MNDialogResult.NO, false, null, "Later"),
                (MNDialogResult.NO, MNDialogResult.YES, true, GameInfo.linkToOpenEmail, "Email"),
                (MNDialogResult.NO, MNDialogResult.NO, true, null, "None")
            };
            foreach (var (first, second, flag, link, result) in paths)
            {
                // Clearing the flag and the URL list lets each round show the dialog again and
                // check only its own link.
                NotificationManager.isNotNeedRateApp.Value = false;
                Host.OpenedUrls.Clear();
                NotificationManager.ShowRatePopUp();
                MNPopUps.Answer(first);
                MNPopUps.Answer(second);

                Assert.Equal(flag, NotificationManager.isNotNeedRateApp.Value);
                Assert.Equal(link == null ? new string[0] : new[] { link }, Host.OpenedUrls);
                // Each round must end by sending its own result, so the last recorded event names
                // it.
                Assert.Equal("Design:Notification:" + result, GameAnalytics.Recorded.Last());
            }
            Assert.Equal(4, GameAnalytics.Recorded.Count(e => e.StartsWith("Design:Notification:")));
            // The last round left the flag set, so asking again opens no dialog.
            NotificationManager.ShowRatePopUp();
            Assert.Null(MNPopUps.Open);
        });
    }

    [Fact]
    public void PausingSchedulesTomorrowsReminderAndResumingCancelsIt()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            var manager = AndroidNotificationManager.instance;
            Host.ApplicationPause(true);
            var reminders = manager.Scheduled.Where(n => Names.PushBodyEveryDay.Contains(n.Title)).ToList();
            // The scheduled list must contain only the daily reminder.
            Assert.Equal(reminders, manager.Scheduled);
            var fire = DateTime.Now.AddSeconds(Assert.Single(reminders).Seconds);
            // The reminder must fire at 18:00 tomorrow, within five seconds.
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(18), fire, TimeSpan.FromSeconds(5));

            Host.ApplicationPause(false);
            // Resuming cancels everything scheduled, and quitting schedules the reminder again.
            Assert.Empty(manager.Scheduled);
            Host.ApplicationQuit();
            Assert.Single(manager.Scheduled, n => Names.PushBodyEveryDay.Contains(n.Title));
        });
    }

    [Fact]
    public void AfterACompletedPurchaseTheMenuShowsNoBanner()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            Assert.True(AdController.BannerShown);
            SoomlaStore.CompleteMarketPurchase("speedunlock");
            UIController.CurrState = UIState.Settings;
            // Passing through Settings back to MainMenu makes the main menu enter again, and after
            // the purchase no banner is shown there.
            UIController.CurrState = UIState.MainMenu;
            Assert.False(AdController.BannerShown);
        });
    }

    [Fact]
    public void TheTrainingOverlayPlaysThenGivesTheInGameMenuBack()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            GameRun.Click(GameRun.Find<UIMainMenu>(), "playButton");
            var training = GameRun.Find<UITraining>();
            var inGame = Get<GameObject>(training, "inGameMenu");
            var hint = Get<GameObject>(TrainingInLevel.i, "hint");
            Assert.False(inGame.activeSelf);

            Host.Seconds(1f);
            GameRun.Click(training, "skipButton");
            Host.Seconds(1.5f);
            // Skipping after one second still leaves the in-game menu hidden 1.5 seconds later; it
            // returns only after four more seconds.
            Assert.False(inGame.activeSelf);

            Host.Seconds(4f);
            Assert.True(inGame.activeSelf);
            Assert.Equal(0f, training.GetComponent<CanvasGroup>().alpha);
            // The overlay ends faded out on the second training image of level 1-0, with the
            // in-level hint shown.
            Assert.Same(TrainingInfo.Get(1, 0)[1], Get<Image>(training, "image").sprite);
            Assert.True(hint.activeSelf);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void ANextLevelWithoutTrainingAfterTheOverlayWasCutShortGivesTheInGameMenuBack()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            GameRun.Click(GameRun.Find<UIMainMenu>(), "playButton");
            var inGame = Get<GameObject>(GameRun.Find<UITraining>(), "inGameMenu");
            Assert.False(inGame.activeSelf);

            // The first level is won while its overlay is still up; pressing next must still bring
            // the in-game menu back on level 1, which has no overlay.
            GameController.WinLevel();
            GameRun.Click(GameRun.Find<UIWinLevel>(), "nextButton");
            Assert.Equal(1, GameController.CurrLevelId);
            Assert.True(inGame.activeSelf);
        });
    }
}
