/*
 * Checks the localized texts: the labels LocaleManager fills in, the language chosen in the
 * settings window or taken from the system on a first run, and the fallbacks for missing keys.
 * Label and Flag read serialized fields of LocaleManager.Instance. Tests that need a restart use
 * two GameRun.Launch calls. The second one boots with GameRun.Boot on the data folder made by the
 * first one's NewInstall, so only the saved choice carries over.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocaleTests
{
    static string Label(string field)
    {
        return SceneBuilder.Get<Text>(LocaleManager.Instance, field).text;
    }

    static GameObject Flag(int index)
    {
        // The flags are ordered as the checks below use them: index 0 is active for English and
        // index 1 for Russian.
        return SceneBuilder.Get<GameObject[]>(LocaleManager.Instance, "LangFlags")[index];
    }

    [Fact]
    public void SwitchingToRussianInTheLanguageWindowChangesTheLabelsAndSurvivesARestart()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            Assert.Equal("Settings", Label("settingsText"));
            UIController.CurrState = UIState.Settings;
            var button = GameRun.Find<UILanguageButton>();
            // Clicking the language button opens its window.
            button.GetComponent<Button>().onClick.Invoke();
            var window = SceneBuilder.Get<GameObject>(button, "languageWindow");
            Assert.True(window.activeInHierarchy);

            window.transform.FindChild("Russian").GetComponent<Button>().onClick.Invoke();

            Assert.Equal("Настройки", Label("settingsText"));
            Assert.Equal("ЗАНОВО", Label("popRestartButton"));
            Assert.True(Flag(1).activeSelf && !Flag(0).activeSelf);
            // Choosing a language closes the window, while the language button itself stays
            // visible.
            Assert.False(window.activeSelf);
            Assert.True(button.gameObject.activeInHierarchy);
            Assert.Empty(Host.Exceptions);
        });
        GameRun.Launch(() =>
        {
            // Boot, not NewInstall, reuses the folder of the first launch, so the Russian choice
            // must come back from the saved data.
            GameRun.Boot();
            Assert.Equal(SystemLanguage.Russian, LocaleManager.CurrentLanguage);
            Assert.Equal("Настройки", Label("settingsText"));
        });
    }

    [Fact]
    public void FirstRunTakesASupportedSystemLanguageAndIgnoresAnUnsupportedOne()
    {
        GameRun.Launch(() =>
        {
            // On a first run the host's system language is taken when it is supported.
            Host.Language = SystemLanguage.Russian;
            GameRun.NewInstall();
            Assert.Equal("Настройки", Label("settingsText"));
        });
        GameRun.Launch(() =>
        {
            Host.Language = SystemLanguage.German;
            GameRun.NewInstall();
            Assert.Equal(SystemLanguage.English, LocaleManager.CurrentLanguage);
            Assert.Equal("Settings", Label("settingsText"));
            Assert.True(Flag(0).activeSelf && !Flag(1).activeSelf);

            // Setting an unsupported language is ignored, and English stays current.
            LocaleManager.CurrentLanguage = SystemLanguage.German;
            Assert.Equal(SystemLanguage.English, LocaleManager.CurrentLanguage);
        });
    }

    [Fact]
    public void AMissingTextKeyGivesAnEmptyStringAndGoalsFallBackToTheirOwnText()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            // With its key removed, GetText returns "" while the jump description falls back to
            // its own plural text, formatted with the count.
            LocaleManager.TEXT_VALUES.Remove(LocaleManager.UI_TEXT.MakeJumpOrLessP);
            var jump = ConditionDescriptionList.Get(ConditionType.jump, 0);
            SceneBuilder.Set(jump, "_descriptionPlural", "{0} jumps at most");

            Assert.Equal("", LocaleManager.GetText(LocaleManager.UI_TEXT.MakeJumpOrLessP));
            Assert.Equal("3 jumps at most", jump.Description(3));
            // A pack id past the last pack (4) gives "", but an unknown table key gives null.
            Assert.Equal("", LocaleManager.GetPackName(5));
            Assert.Null(LocaleManager.GetTableText("99"));
        });
    }

    [Fact]
    public void PackNamesSignTextsAndGoalDescriptionsComeFromTheCurrentLanguage()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            var jump = ConditionDescriptionList.Get(ConditionType.jump, 0);
            // A count of 1 takes the singular wording and 3 the plural.
            Assert.Equal("Make 1 jump or less", jump.Description(1));
            Assert.Equal("Make 3 jumps or less", jump.Description(3));
            Assert.Equal("Clownery", LocaleManager.GetPackName(3));

            LocaleManager.CurrentLanguage = SystemLanguage.Russian;

            Assert.Equal("Сделай не больше 3 прыжков", jump.Description(3));
            Assert.Equal("Чем дальше тянешь, тем сильнее прыжок.", LocaleManager.GetTableText("2"));
        });
    }
}
