/*
 * Drives the in-game store through its UI buttons and the Soomla and MyStore APIs, across one or
 * more simulated runs. It checks hint balances, pack unlocking, restore pop-ups and analytics
 * events. Buttons are pressed by invoking onClick and then advancing a frame, and pop-up state is
 * read from each pop-up's animator. Private fields are reached through GameRun.Field. Each test
 * ends by asserting that Host recorded no exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using MySoomlaStore;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

public class StoreTests
{
    /// <summary>
    /// Shared by the whole class. Only the locked-tile test subscribes to fill it, and that test
    /// expects it to stay empty until the buy button is pressed.
    /// </summary>
    static readonly List<ItemMarketPurchaseState> Purchases = new List<ItemMarketPurchaseState>();

    /// <summary>
    /// Invokes onClick as a user press would, then advances one frame so that work done in the
    /// following frame has happened before the caller asserts.
    /// </summary>
    static void Press(Component button)
    {
        button.GetComponent<Button>().onClick.Invoke();
        Host.Frame();
    }

    /// <summary>
    /// A pop-up counts as open when the isOn parameter of its private animator is set.
    /// </summary>
    static bool IsOpen(UIBasePopUp popUp)
    {
        return Field<Animator>(popUp, "animator").GetBool("isOn");
    }

    /// <summary>
    /// The frame after the state change lets the new screen's components update before they are
    /// looked up.
    /// </summary>
    static void OpenScreen(UIState state)
    {
        UIController.CurrState = state;
        Host.Frame();
    }

    /// <summary>
    /// Plays the first level from the main menu, past its training overlay.
    /// </summary>
    static void PlayFirstLevel()
    {
        GameRun.Click(GameRun.Find<UIMainMenu>(), "playButton");
        Host.Seconds(10);
    }

    [Fact]
    public void FreeHintsComeOnTheFirstRefreshAndNotAgainAfterARestart()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            // A new install starts with 10 free hints, and marking a level hinted spends one.
            Assert.Equal(10, MyStore.HintCount);
            GameController.SetLevelHinted();
            Assert.Equal(9, MyStore.HintCount);
        });
        GameRun.Launch(() =>
        {
            GameRun.Boot();
            // After a restart the balance stays at 9, so the free hints are not granted a second
            // time.
            Assert.Equal(9, MyStore.HintCount);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void TheHintButtonInALevelTakesOneHintAndTheHintViewsFollow()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            PlayFirstLevel();
            var count = GameRun.Find<UISoomlaHintText>().GetComponent<Text>();
            var hintButton = GameRun.Find<UISoomlaHintButton>();
            Assert.Equal("10", count.text);

            // One press must mark the level hinted, drop the shown count to 9, hide the button,
            // show the in-level hint view and start the hinting animation.
            Press(hintButton);
            Assert.True(GameController.LevelIsHinted);
            Assert.Equal("9", count.text);
            Assert.False(hintButton.gameObject.activeSelf);
            Assert.True(GameRun.Find<UIHintInLevel>().Visible);
            var hinting = GameRun.Find<UIHintingAnimation>().GetComponent<Animator>();
            Assert.True(hinting.GetBool("isOn"));
            // The hint use is also recorded as an analytics event for the first level.
            Assert.Contains(GameAnalytics.Recorded, e => e.Contains("HintUsing:01_00"));

            // Unhinting the level reverses each of the view changes checked above.
            GameController.SetLevelUnhinted();
            Assert.True(hintButton.gameObject.activeSelf);
            Assert.False(GameRun.Find<UIHintInLevel>().Visible);
            Assert.False(hinting.GetBool("isOn"));
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void AtZeroHintsTheHintButtonQueuesTheShopOfHintPacks()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            OpenScreen(UIState.Settings);
            // The clear-hints button in settings empties the balance, so the level starts with
            // zero hints.
            Press(GameRun.Find<UISoomlaClearHints>());
            Assert.Equal(0, MyStore.HintCount);
            OpenScreen(UIState.MainMenu);
            PlayFirstLevel();

            Press(GameRun.Find<UISoomlaHintButton>());
            // With no hints, the press does not hint the level and opens the shop pop-up instead.
            Assert.False(GameController.LevelIsHinted);
            Assert.True(IsOpen(GameRun.Find<UIShopPopUp>()));
            // Each child of the shop's root is one pack row. The test expects three rows, with
            // counts and prices in this order.
            var rows = Field<Transform>(GameRun.Find<UISoomlaShop>(), "root").Cast<Transform>().Select(t => t.GetComponent<UISoomlaVCPack>()).ToArray();
            Assert.Equal(new[] { "5", "15", "50" }, rows.Select(r => Field<Text>(r, "_count").text));
            Assert.Equal(new[] { "$0.99", "$1.99", "$4.99" }, rows.Select(r => Field<Text>(r, "_price").text));
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void APackBoughtFromItsLockedTileIsConfirmedThenEndsCancelledAndStaysLocked()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            // Purchase states are collected from this point on, so the list shows exactly what the
            // buy flow raises.
            MyStore.ActionItemMarketPurchase += (state, item) => Purchases.Add(state);
            OpenScreen(UIState.PackMenu);
            Assert.Equal("$0.99", Object.FindObjectsOfType<UISoomlaPackPrice>().Single(p => Field<int>(p, "id") == 2).GetComponent<Text>().text);

            // Pressing the tile of locked pack 2 only opens the confirm pop-up, which shows the
            // same price; no purchase starts yet.
            Press(Object.FindObjectsOfType<UISoomlaPackButton>().Single(b => Field<int>(b, "id") == 2));
            var confirm = GameRun.Find<UIBuyPopUp>();
            Assert.True(IsOpen(confirm));
            Assert.Equal("$0.99", Field<Text>(confirm, "price").text);
            Assert.Empty(Purchases);

            GameRun.Click(confirm, "buyButton");
            // Here the purchase starts and is then cancelled. Pack 2 stays locked in both the
            // store and Progress, no in-app is owned, and no Business analytics event is sent.
            Assert.Equal(new[] { ItemMarketPurchaseState.Started, ItemMarketPurchaseState.Canceled }, Purchases);
            Assert.False(MyStore.PackUnlocked(2));
            Assert.False(Progress.GetProgress(2).IsOpen);
            Assert.False(MyStore.HasSomeInApps);
            Assert.DoesNotContain(GameAnalytics.Recorded, e => e.StartsWith("Business"));
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void RestoreUnlocksOnlyTheOwnedPackWithAPopUpThenShowsTheHintCount()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            // Completing the market purchase for this item opens pack 3 and records a Business
            // event. Resetting Progress then closes the pack again, so only a restore can reopen
            // it.
            SoomlaStore.CompleteMarketPurchase("clowneryunlock");
            Assert.True(Progress.GetProgress(3).IsOpen);
            Assert.Contains("Business:USD:99:pack:clowneryunlock:shop", GameAnalytics.Recorded);
            Progress.ResetProgress();
            Assert.False(Progress.GetProgress(3).IsOpen);

            OpenScreen(UIState.Settings);
            // Restore must reopen only the owned pack 3 and leave packs 2 and 4 locked. The extra
            // frame lets the restore finish before the checks.
            Press(GameRun.Find<UISoomlaRestore>());
            Host.Frame();
            Assert.True(Progress.GetProgress(3).IsOpen);
            Assert.False(Progress.GetProgress(2).IsOpen);
            Assert.False(Progress.GetProgress(4).IsOpen);
            var popUp = GameRun.Find<UIRestorePopUp>();
            Assert.True(IsOpen(popUp));
            Assert.Equal(LocaleManager.GetPackName(3), Field<Text>(popUp, "text").text);

            // After the close and the wait, the same pop-up reopens with the hint count, and the
            // restore ends in FinishSuccessed.
            GameRun.Click(popUp, "closeButton");
            Host.Seconds(1.5f);
            Assert.True(IsOpen(popUp));
            Assert.Equal("10 hints", Field<Text>(popUp, "text").text);
            Assert.Equal(RestoreState.FinishSuccessed, MyStore.RestoreState);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void ClearButtonsEmptyTheBalancesButABoughtPackStaysOpen()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            SoomlaStore.CompleteMarketPurchase("speedunlock");
            OpenScreen(UIState.Settings);

            // Clearing packs revokes store ownership of pack 2 but leaves its Progress open and
            // the 10 hints untouched. Clearing all then empties the hints.
            Press(GameRun.Find<UISoomlaClearPacks>());
            Assert.False(MyStore.PackUnlocked(2));
            Assert.True(Progress.GetProgress(2).IsOpen);
            Assert.Equal(10, MyStore.HintCount);

            Press(GameRun.Find<UISoomlaClearAll>());
            Assert.Equal(0, MyStore.HintCount);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void ASavedHintCountAboveTheBalanceIsGivenBackAtStartAndOneBelowTakesNothing()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            // A saved count of 25, above the starting balance of 10, is expected to become the
            // balance on the next start.
            new MyStoreData().HintCount = 25;
        });
        GameRun.Launch(() =>
        {
            GameRun.Boot();
            Assert.Equal(25, MyStore.HintCount);
            // A saved count of 3, below the balance of 25, must not lower the balance on the next
            // start.
            new MyStoreData().HintCount = 3;
        });
        GameRun.Launch(() =>
        {
            GameRun.Boot();
            Assert.Equal(25, MyStore.HintCount);
            Assert.Empty(Host.Exceptions);
        });
    }
}
