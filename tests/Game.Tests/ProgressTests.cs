/*
 * Checks how level wins feed the saved progress: star and medal totals, which levels and packs
 * open, bonus unlocks by medal count, and reset. Win plays a level through GameController and
 * LevelStatistic. Most other tests call Progress.SetProgress directly with pack, level, a flag, a
 * star count and a last argument that marks a medal.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// Plays a level to a win with that many stars, its other goals met.
    /// </summary>
    public static void Win(int packId, int levelId, int stars)
    {
        GameController.Start(packId, levelId);
        Host.Frame();
        // Each star condition is recorded before WinLevel so the win is scored with that many
        // stars.
        for (int i = 0; i < stars; i++) LevelStatistic.Add(ConditionType.star);
        GameController.WinLevel();
        Host.Frame();
    }

    [Fact]
    public void WinsOpenTheNextLevelAndPacksByStarsAndShowInTheMenusAfterARestart()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            Assert.False(Progress.GetProgress(2).IsOpen);
            // Five wins at three stars give 15 stars, the amount pack 2 needs.
            for (int level = 0; level < 5; level++) Win(1, level, 3);

            Assert.Equal(ModeState.Opened, Progress.GetProgress(1, 5).DayMode.State);
            Assert.True(Progress.GetProgress(2).IsOpen);
            Assert.Equal(ModeState.Opened, Progress.GetProgress(2, 0).DayMode.State);
        });
        // The second launch boots without a new install, so these checks read the progress saved
        // in the first launch.
        GameRun.Launch(() =>
        {
            GameRun.Boot();
            // The 15 stars and 5 medals come from the five wins; the labels show them over the
            // game totals, and the percentage is checked as the exact text 6 %.
            Assert.Equal(15, Progress.StarCount);
            Assert.Equal(5, Progress.MedalCount);
            Assert.Equal("15/267", GameRun.Find<UIGameStarCount>().GetComponent<Text>().text);
            Assert.Equal("5/64", GameRun.Find<UIGameMedalCount>().GetComponent<Text>().text);
            Assert.Equal("6 %", GameRun.Find<UIGameProgress>().GetComponent<Text>().text);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void StarsOnlyRiseAndAMedalCountsOnceAndOnlyInStarBasedPacks()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            int medalEvents = 0;
            Progress.ActionMedalCount += count => medalEvents++;

            Progress.SetProgress(1, 0, true, 3, true);
            // A lower star count for the same level does not lower the stored 3, and the repeated
            // medal is counted once.
            Progress.SetProgress(1, 0, true, 1, true);
            // Pack 0 is not star-based: its stars go to BonusStarCount and its medal is not
            // counted.
            Progress.SetProgress(0, 0, true, 2, true);

            Assert.Equal(3, Progress.GetProgress(1, 0, true).StarCount);
            Assert.Equal(1, medalEvents);
            Assert.Equal(1, Progress.MedalCount);
            Assert.Equal(2, Progress.BonusStarCount);
        });
    }

    [Fact]
    public void EachMedalThresholdOpensFiveMoreBonusLevels()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            Assert.Equal(ModeState.Opened, Progress.GetProgress(0, 4).DayMode.State);
            Assert.Equal(ModeState.Blocked, Progress.GetProgress(0, 5).DayMode.State);

            // level / 10 and level % 10 map 0-15 onto pack 1 levels 0-9 and pack 2 levels 0-5,
            // giving 16 medals. That opens bonus levels 5-9 but not 10.
            for (int level = 0; level < 16; level++) Progress.SetProgress(1 + level / 10, level % 10, true, 1, true);

            Assert.Equal(ModeState.Opened, Progress.GetProgress(0, 9).DayMode.State);
            Assert.Equal(ModeState.Blocked, Progress.GetProgress(0, 10).DayMode.State);

            for (int pack = 1; pack <= 4; pack++)
                for (int level = 0; level < PacksInfo.GetInfo(pack).Levels.Count; level++) Progress.SetProgress(pack, level, true, 1, true);
            // All levels of packs 1-4 give 64 medals, which opens bonus levels up to 24.
            Assert.Equal(64, Progress.MedalCount);
            Assert.Equal(ModeState.Opened, Progress.GetProgress(0, 24).DayMode.State);
        });
    }

    [Fact]
    public void APackWhoseLevelCountChangedStartsOverAndResetClearsAll()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            Progress.SetProgress(1, 0, true, 3, true);
            Progress.SetProgress(2, 0, true, 2, false);

            // Shrinking pack 1 to nine levels makes its saved data no longer match; after the next
            // save, here on pack 3, pack 1 has no stars while pack 2 keeps its 2.
            PacksInfo.GetInfo(1).Levels.RemoveAt(9);
            Progress.SetProgress(3, 0, true, 1, false);
            Assert.Equal(0, Progress.GetProgress(1).StarCount);
            Assert.Equal(2, Progress.GetProgress(2).StarCount);

            // After a reset only pack 1 is open, as on a fresh install.
            Progress.ResetProgress();
            Assert.Equal(0, Progress.StarCount);
            Assert.True(Progress.GetProgress(1).IsOpen);
            Assert.False(Progress.GetProgress(2).IsOpen);
        });
    }
}
