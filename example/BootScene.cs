using System;
using System.Collections.Generic;
using MySoomlaStore;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary>
/// The boot scene as the host would load it: the persistent managers, the menu screens and the pop-ups, with their
/// serialized fields set. Everything waits under the inactive root until Build activates it.
/// </summary>
public static class BootScene
{
    public static GameObject Build()
    {
        var root = Child(null, "Boot", false);
        root.AddComponent<DontDestroyOnLoad>();

        var camera = Child(root, "Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<ScreenEvent>();

        Add<ApplicationState>(root, "ApplicationState");
        Add<PacksInfo>(root, "PacksInfo").Load();
        Add<Progress>(root, "Progress");
        Add<GPGSManager>(root, "GPGSManager");
        Add<AndroidPushNotification>(root, "AndroidPushNotification");
        Set(Add<ConditionDescriptionList>(root, "ConditionDescriptionList"), "descriptions", Descriptions());
        var training = new TrainingInfo.Training { packId = 1, levelId = 0, sprites = new[] { new Sprite(), new Sprite() } };
        Set(Add<TrainingInfo>(root, "TrainingInfo"), "trainings", new List<TrainingInfo.Training> { training });
        Add<SoundInfo>(root, "SoundInfo");

        var locale = Add<LocaleManager>(root, "LocaleManager");
        Set(locale, "SupportedLanguages", new[] { SystemLanguage.English, SystemLanguage.Russian });
        Set(locale, "LangFlags", new[] { Child(locale.gameObject, "FlagEnglish"), Child(locale.gameObject, "FlagRussian") });
        Set(locale, "sprite_flag", new[] { new Sprite(), new Sprite() });

        Add<Analytics>(root, "Analytics");
        Add<MyAnalytics>(root, "MyAnalytics");
        var sounds = Add<UISounds>(root, "UISounds");
        Set(sounds, "menuSound", new AudioClip());
        Set(sounds, "levelSound", new AudioClip());
        Set(sounds, "buttonClickSound", new AudioClip());

        var prefabs = Child(root, "Prefabs", false);
        var levelButton = Add<UILevelButton>(prefabs, "LevelButton");
        Set(levelButton, "button", levelButton.GetComponent<Button>());

        var canvas = Child(root, "Canvas");
        var controller = canvas.AddComponent<UIController>();
        Set(controller, "UIMainMenu", Add<UIMainMenu>(canvas, "MainMenu").gameObject);
        Set(controller, "UIPackMenu", PackMenu(canvas));
        Set(controller, "UILevelMenu", LevelMenu(canvas, levelButton.gameObject));
        Set(controller, "UILevelBonusMenu", LevelBonusMenu(canvas, levelButton.gameObject));
        Set(controller, "UIGameMenu", GameMenu(canvas));
        Set(controller, "UIWinLevel", Add<UIWinLevel>(canvas, "WinLevel", false).gameObject);
        Set(controller, "UISettings", Settings(canvas));
        Fill(controller);

        PopUps(root);

        root.SetActive(true);
        return root;
    }

    static GameObject PackMenu(GameObject canvas)
    {
        var menu = Child(canvas, "PackMenu", false);
        var rect = Add<FixedScrollRect>(menu, "Scroll");
        Set(rect, "horizontalSteps", 6);
        var packMenu = menu.AddComponent<UIPackMenu>();
        Set(packMenu, "rect", rect);
        Set(packMenu, "packIds", new[] { 0, 1, 2, 3, 4, -1 });
        Set(packMenu, "starStrings", new string[6]);
        Set(packMenu, "medalStrings", new string[6]);
        Set(packMenu, "nameStrings", new string[6]);
        Set(packMenu, "isLocked", new bool[6]);
        Fill(packMenu);
        for (int id = 0; id < 5; id++)
        {
            var button = Child(packMenu.gameObject, "Pack" + id).AddComponent<UIPackButton>();
            Set(button, "packId", id);
            Fill(button);
        }
        Set(Add<UICounter>(menu, "Counter"), "rect", rect);
        foreach (DirectionEnum direction in new[] { DirectionEnum.Left, DirectionEnum.Right })
        {
            var arrow = Add<UIArrowFoxFixedScrollRect>(menu, "Arrow" + direction);
            Set(arrow, "rect", rect);
            Set(arrow, "direction", direction);
        }
        return menu;
    }

    static GameObject LevelMenu(GameObject canvas, GameObject levelButton)
    {
        var menu = Child(canvas, "LevelMenu", false).AddComponent<UILevelMenu>();
        Set(menu, "gridRoots", new[] { Child(menu.gameObject, "Grid").AddComponent<RectTransform>() });
        Set(menu, "levelButtonPrefabs", new[] { levelButton, levelButton, levelButton, levelButton, levelButton });
        Fill(menu);
        return menu.gameObject;
    }

    static GameObject LevelBonusMenu(GameObject canvas, GameObject levelButton)
    {
        var menu = Child(canvas, "LevelBonusMenu", false).AddComponent<UILevelBonusMenu>();
        Set(menu, "gridRoots", new[] { Child(menu.gameObject, "Grid").AddComponent<RectTransform>() });
        Set(menu, "levelButtonPrefabs", new[] { levelButton });
        Fill(menu);
        var panel = Child(menu.gameObject, "BonusPanel").AddComponent<UIBonusLevelPanel>();
        Set(panel, "levels", new[] { 0, 5, 10, 15, 20 });
        var roots = new GameObject[5];
        var texts = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            roots[i] = Child(panel.gameObject, "Crowns" + i);
            texts[i] = roots[i].AddComponent<Text>();
        }
        Set(panel, "roots", roots);
        Set(panel, "texts", texts);
        return menu.gameObject;
    }

    static GameObject GameMenu(GameObject canvas)
    {
        var menu = Child(canvas, "GameMenu", false).AddComponent<UIGameMenu>();
        Set(menu, "activeColor", Color.white);
        Set(menu, "passiveColor", new Color(0.5f, 0.5f, 0.5f, 1f));
        Set(menu, "pauseMenu", Add<UIPauseMenu>(menu.gameObject, "PauseMenu", false).gameObject);
        var inGame = Child(menu.gameObject, "InGameMenu");
        Set(menu, "inGameMenu", inGame);
        Add<UIConditionList>(inGame, "Conditions");
        Add<UIHintInLevel>(inGame, "HintInLevel");
        Add<UISoomlaHintButton>(inGame, "HintButton");
        Add<UISoomlaHintText>(inGame, "HintText");
        Fill(menu);
        return menu.gameObject;
    }

    static GameObject Settings(GameObject canvas)
    {
        var settings = Child(canvas, "Settings", false);
        Add<UISoundSetting>(settings, "Sound");
        var language = Add<UILanguageButton>(settings, "LanguageButton");
        Set(language, "settingsWindow", settings);
        Add<UISoomlaRestore>(settings, "Restore");
        return settings;
    }

    static void PopUps(GameObject root)
    {
        var manager = Child(root, "PopUps").AddComponent<UIPopUpManager>();
        var buy = Add<UIBuyPopUp>(manager.gameObject, "Buy");
        Set(buy, "icons", new Sprite[5]);
        Set(buy, "texts", new[] { "", "", "Blue Rocket", "Clownery", "Danger" });
        var popUps = new UIBasePopUp[]
        {
            Add<UIMessagePopUp>(manager.gameObject, "Message"),
            buy,
            Add<UIRestorePopUp>(manager.gameObject, "Restore"),
            Add<UIConditionPopUp>(manager.gameObject, "Condition"),
            Add<UICongratulationPopUp>(manager.gameObject, "Congratulation"),
            Add<UIShopPopUp>(manager.gameObject, "Shop")
        };
        var types = new[] { PopUpType.NewPackOpenned, PopUpType.Confirm, PopUpType.Unlock, PopUpType.Condition, PopUpType.Congratulation, PopUpType.Shop };
        for (int i = 0; i < popUps.Length; i++)
        {
            Set(popUps[i], "type", types[i]);
        }
        Set(manager, "popUpList", popUps);
    }

    static List<ConditionDescription> Descriptions()
    {
        var list = new List<ConditionDescription>();
        foreach (ConditionType type in Enum.GetValues(typeof(ConditionType)))
        {
            var description = new ConditionDescription();
            Set(description, "_name", type.ToString());
            Set(description, "_type", type);
            Set(description, "count", 3);
            Set(description, "useCount", type == ConditionType.star);
            Set(description, "_sprite", new Sprite());
            list.Add(description);
        }
        return list;
    }
}
