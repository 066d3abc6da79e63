/*
 * Boots the game once on an empty data folder and checks what a first start leaves: the main menu
 * shown, packs 0 to 4 with 25 levels in pack 0, a progress file written, and no exceptions.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootReachesTheMainMenuWithThePackConfigLoaded()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();

            Assert.Equal(UIState.MainMenu, UIController.CurrState);
            Assert.True(GameRun.Find<UIMainMenu>().gameObject.activeInHierarchy);
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, PacksInfo.PackInfo.ConvertAll(p => p.Id));
            Assert.Equal(25, PacksInfo.GetInfo(0).Levels.Count);
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "progress.txt")));
            Assert.Empty(Host.Exceptions);
        });
    }
}
