/*
 * Builds the boot scene as a tree of objects under an inactive root, using SceneBuilder's helpers
 * to make children, set fields and fill the references still empty. Packs are loaded first, so
 * every level scene can be mapped to LevelScene's builder before any screen exists. The menus and
 * pop-ups are built by the private helpers and then handed to their owners, and the level button
 * prefab is kept under its own root outside the boot tree. Click sounds are wired only after all
 * buttons exist, and the root is activated last, so no component wakes with a field unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySoomlaStore;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary>
/// The boot scene as the host would load it: the persistent managers, the menu screens and the pop-ups, with their
/// serialized fields set, and every button's click wired to the click sound. Everything waits under the inactive root
/// until Build activates it.
/// </summary>
public static class BootScene
{
    public static GameObject Build()
    {
        var root = Child(null, "Boot", false);
        root.AddComponent<DontDestroyOnLoad>();

        // Level scenes add no camera of their own, so this tagged camera under the kept root is
        // the one they use.
        var camera = Child(root, "Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<ScreenEvent>();

        Add<ApplicationState>(root, "ApplicationState");
        var packs = Add<PacksInfo>(root, "PacksInfo");
        // Load comes before the lambda because the lambda walks packsInfo. Every level of every
        // pack maps its day-mode scene name to the same LevelScene.Build, and a repeated scene
        // name just assigns the same entry again.
        packs.Load();
        packs.packsInfo.ForEach(pack => pack.Levels.ForEach(level => Host.Scenes[level.DayMode.SceneName] = LevelScene.Build));
        Add<Progress>(root, "Progress");
        Add<GPGSManager>(root, "GPGSManager");
        Add<AndroidPushNotification>(root, "AndroidPushNotification");
        Set(Add<ConditionDescriptionList>(root, "ConditionDescriptionList"), "descriptions", Descriptions());
        // One training entry, for pack 1, level 0, with two placeholder sprites.
        var training = new TrainingInfo.Training { packId = 1, levelId = 0, sprites = new[] { new Sprite(), new Sprite() } };
        Set(Add<TrainingInfo>(root, "TrainingInfo"), "trainings", new List<TrainingInfo.Training> { training });
        SoundClips(Add<SoundInfo>(root, "SoundInfo"));

        var locale = Add<LocaleManager>(root, "LocaleManager");
        // These three arrays are parallel: entry i of the flags and flag sprites belongs to
        // SupportedLanguages[i], so all three must keep the same order and length.
        Set(locale, "SupportedLanguages", new[] { SystemLanguage.English, SystemLanguage.Russian });
        Set(locale, "LangFlags", new[] { Child(locale.gameObject, "FlagEnglish"), Child(locale.gameObject, "FlagRussian") });
        Set(locale, "sprite_flag", new[] { new Sprite(), new Sprite() });

        Add<Analytics>(root, "Analytics");
        Add<MyAnalytics>(root, "MyAnalytics");
        var sounds = Add<UISounds>(root, "UISounds");
        Set(sounds, "menuSound", new AudioClip());
        Set(sounds, "levelSound", new AudioClip());
        Set(sounds, "buttonClickSound", new AudioClip());
        // Add already filled the empty AudioSource fields with new child objects, so Get returns
        // those sources, and each one gets a Sound of its own type.
        Set(Get<AudioSource>(sounds, "musicSource").gameObject.AddComponent<Sound>(), "type", SoundType.Music);
        Set(Get<AudioSource>(sounds, "effectSource").gameObject.AddComponent<Sound>(), "type", SoundType.Effects);

        // Prefabs are assets, never in play: an inactive holder kept across scene loads.
        var prefabs = Child(null, "Prefabs", false);
        UnityEngine.Object.DontDestroyOnLoad(prefabs);
        var levelButton = Add<UILevelButton>(prefabs, "LevelButton");
        // This runs after Add, so it replaces whatever Fill put in the button field with the
        // Button on the prefab's own object.
        Set(levelButton, "button", levelButton.GetComponent<Button>());

        var canvas = Child(root, "Canvas");
        var controller = canvas.AddComponent<UIController>();
        // Each menu is built and assigned before Fill(controller) runs. Fill skips references that
        // are already set, so only the fields left empty get new child objects.
        Set(controller, "UIMainMenu", MainMenu(canvas));
        Set(controller, "UIPackMenu", PackMenu(canvas));
        // Both level menus take the same single level button prefab.
        Set(controller, "UILevelMenu", LevelMenu(canvas, levelButton.gameObject));
        Set(controller, "UILevelBonusMenu", LevelBonusMenu(canvas, levelButton.gameObject));
        Set(controller, "UIGameMenu", GameMenu(canvas));
        Set(controller, "UIWinLevel", Add<UIWinLevel>(canvas, "WinLevel", false).gameObject);
        Set(controller, "UISettings", Settings(canvas));
        Fill(controller);
        var splash = Child(canvas, "Splash").AddComponent<Image>().gameObject.AddComponent<UIShowAndHide>();
        // The two colors go from transparent white to opaque white. The xs and ys arrays are
        // parallel, with four entries each.
        Set(splash, "colors", new[] { new Color(1f, 1f, 1f, 0f), Color.white });
        Set(splash, "allTime", 3f);
        Set(splash, "deltaTime", 0.1f);
        Set(splash, "xs", new[] { 0f, 0.3f, 1.5f, 1.8f });
        Set(splash, "ys", new[] { 0f, 1f, 1f, 0f });

        // The pop-ups go under the root rather than the canvas, and they are built before the loop
        // below so their buttons also get the click sound.
        PopUps(root);
        // GetComponentsInChildren(true) also returns buttons on inactive objects. That matters
        // because most screens and the prefab holder are inactive here. The prefab holder is not
        // under root, so its buttons are added separately. A button made after this loop gets no
        // click sound.
        foreach (var button in root.GetComponentsInChildren<Button>(true).Concat(prefabs.GetComponentsInChildren<Button>(true)))
        {
            // The listener is persistent and is added alongside any runtime AddListener handlers
            // set earlier, so a click plays the sound as well as doing its action.
            UnityEventTools.AddPersistentListener(button.onClick, sounds.Click);
        }

        // Activating now wakes every active object in the tree at once, with all fields already in
        // place.
        root.SetActive(true);
        return root;
    }

    static GameObject MainMenu(GameObject canvas)
    {
        // The main menu is the only screen created active; the other screens start inactive.
        var menu = Add<UIMainMenu>(canvas, "MainMenu").gameObject;
        var stars = Add<UIGameStarCount>(menu, "Stars");
        Set(stars, "showProgress", true);
        Set(stars, "showInfo", true);
        var medals = Add<UIGameMedalCount>(menu, "Medals");
        Set(medals, "showProgress", true);
        Set(medals, "showInfo", true);
        Add<UIGameProgress>(menu, "Progress");
        Add<UILastLevelCheck>(menu, "LastLevelCheck");
        var achievments = Add<UIGameAchievmentCount>(menu, "Achievments");
        Set(achievments, "showProgress", true);
        Set(achievments, "showInfo", true);
        Add<UIAdBanner>(menu, "AdBanner");
        return menu;
    }

    static GameObject PackMenu(GameObject canvas)
    {
        // Created inactive; the UIPackMenu sits on this object itself, while the scroll, counter
        // and arrows are its children.
        var menu = Child(canvas, "PackMenu", false);
        var rect = Add<FixedScrollRect>(menu, "Scroll");
        Set(rect, "horizontalSteps", 6);
        var packMenu = menu.AddComponent<UIPackMenu>();
        Set(packMenu, "rect", rect);
        // packIds has six entries, and the string and lock arrays below are sized to match it and
        // the six horizontal scroll steps.
        Set(packMenu, "packIds", new[] { 0, 1, 2, 3, 4, -1 });
        Set(packMenu, "starStrings", new string[6]);
        Set(packMenu, "medalStrings", new string[6]);
        Set(packMenu, "nameStrings", new string[6]);
        Set(packMenu, "isLocked", new bool[6]);
        // Fill runs after the arrays are set, so it only creates the references still empty.
        Fill(packMenu);
        // Only ids 0 to 4 get a button. Fill creates each button's lockGroup child, and ids 2, 3
        // and 4 get a buy button and price in it.
        for (int id = 0; id < 5; id++)
        {
            var button = Child(packMenu.gameObject, "Pack" + id).AddComponent<UIPackButton>();
            Set(button, "packId", id);
            Fill(button);
            if (id >= 2) PackBuy(Get<GameObject>(button, "lockGroup"), id);
        }
        Add<UIOpenMore>(packMenu.gameObject, "UpcomingLevels");
        // The counter and both arrows point at the same scroll rect, so they follow and move the
        // same scroll position.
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
        // Five entries, all the same prefab, under one grid root.
        Set(menu, "levelButtonPrefabs", new[] { levelButton, levelButton, levelButton, levelButton, levelButton });
        Fill(menu);
        return menu.gameObject;
    }

    static GameObject LevelBonusMenu(GameObject canvas, GameObject levelButton)
    {
        var menu = Child(canvas, "LevelBonusMenu", false).AddComponent<UILevelBonusMenu>();
        // The bonus menu uses two grid roots but only one prefab entry.
        Set(menu, "gridRoots", new[] { Child(menu.gameObject, "Grid").AddComponent<RectTransform>(), Child(menu.gameObject, "Grid2").AddComponent<RectTransform>() });
        Set(menu, "levelButtonPrefabs", new[] { levelButton });
        Fill(menu);
        var panel = Child(menu.gameObject, "BonusPanel").AddComponent<UIBonusLevelPanel>();
        // The levels, roots and texts arrays are parallel, with five entries each: root i is the
        // Crowns i object, which carries text i.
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
        // activeColor and passiveColor are set before Fill, so Fill leaves them alone.
        var menu = Child(canvas, "GameMenu", false).AddComponent<UIGameMenu>();
        Set(menu, "activeColor", Color.white);
        Set(menu, "passiveColor", new Color(0.5f, 0.5f, 0.5f, 1f));
        // The pause menu starts inactive under the game menu, while the in-game menu starts
        // active.
        var pause = Add<UIPauseMenu>(menu.gameObject, "PauseMenu", false).gameObject;
        Set(menu, "pauseMenu", pause);
        Add<UIMedalCondition>(pause, "MedalConditions");
        Add<UIConditionChecker>(pause, "MedalChecker");
        Add<UICurrLevelStarProgress>(pause, "StarProgress");
        var inGame = Child(menu.gameObject, "InGameMenu");
        Set(menu, "inGameMenu", inGame);
        Add<UIConditionList>(inGame, "Conditions");
        Add<UIOpenPopUpCondition>(inGame, "OpenConditions");
        Add<UIHintInLevel>(inGame, "HintInLevel");
        Add<UISoomlaHintButton>(inGame, "HintButton");
        Add<UISoomlaHintText>(inGame, "HintText");
        Add<UISoomlaOpenShop>(inGame, "OpenShop");
        Add<UIHintingAnimation>(inGame, "HintingAnimation");
        var training = Child(menu.gameObject, "Training").AddComponent<UITraining>();
        Set(training, "group", training.gameObject.AddComponent<CanvasGroup>());
        // The training panel shares the game menu's own in-game menu object instead of getting its
        // own.
        Set(training, "inGameMenu", inGame);
        Fill(training);
        // This must follow Fill(training). Fill is what creates the skipButton child with its
        // Button, so Get would find nothing before it.
        Get<Button>(training, "skipButton").onClick.AddListener(training.Skip);
        Fill(menu);
        return menu.gameObject;
    }

    static GameObject Settings(GameObject canvas)
    {
        var settings = Child(canvas, "Settings", false);
        // The back button only changes UIController's state, leaving the screen switch to it.
        Child(settings, "BackButton").AddComponent<Button>().onClick.AddListener(() => UIController.CurrState = UIState.MainMenu);
        Add<UISoundSetting>(settings, "Sound");
        var language = Add<UILanguageButton>(settings, "LanguageButton");
        Set(language, "settingsWindow", settings);
        Set(language, "languageWindow", LanguageWindow(canvas, settings));
        var tuning = Add<UICustomSettings>(settings, "CustomSettings");
        // The default button is a child of the custom settings panel and resets the tuning through
        // SetDefault.
        Child(tuning.gameObject, "DefaultButton").AddComponent<Button>().onClick.AddListener(tuning.SetDefault);
        Add<UISoomlaRestore>(settings, "Restore");
        Add<UISoomlaClearAll>(settings, "ClearAll");
        Add<UISoomlaClearHints>(settings, "ClearHints");
        Add<UISoomlaClearPacks>(settings, "ClearPacks");
        Add<UIMyStoreChecker>(settings, "StoreChecker");
        Add<UIButtonLoginToFacebook>(settings, "LoginToFacebook");
        var facebook = Add<UIFacebook>(settings, "Facebook");
        // Fill in Add created the fbButton child, and its click is wired to the component's Click
        // here.
        Get<Button>(facebook, "fbButton").onClick.AddListener(facebook.Click);
        Add<UIButtonURLFacebookPage>(settings, "FacebookPage");
        Add<UIButtonURLLinkToPaidVersion>(settings, "PaidVersion");
        // Fill made the _urlString object on the URL button, and its android and ios entries are
        // set on that same object.
        var rateUs = Get<PlatformString>(Add<UIButtonURL>(settings, "RateUs"), "_urlString");
        Set(rateUs, "android", GameInfo.linkToOpenRateApp);
        Set(rateUs, "ios", "https://www.example.com/ballgame/ios");
        Child(settings, "DeviceId").AddComponent<Text>().gameObject.AddComponent<UIDeviceId>();
        var test = Add<UITest>(settings, "FacebookInit");
        test.gameObject.AddComponent<Button>().onClick.AddListener(test.FacebookInit);
        return settings;
    }

    /// <summary>
    /// A button per supported language: it sets the language and goes back to the settings.
    /// </summary>
    static GameObject LanguageWindow(GameObject canvas, GameObject settings)
    {
        var window = Child(canvas, "LanguageWindow", false);
        foreach (var language in new[] { SystemLanguage.English, SystemLanguage.Russian })
        {
            // Each loop pass has its own language variable, so each lambda sets the language of
            // its own button.
            Child(window, language.ToString()).AddComponent<Button>().onClick.AddListener(() =>
            {
                LocaleManager.CurrentLanguage = language;
                window.SetActive(false);
                settings.SetActive(true);
            });
        }
        return window;
    }

    /// <summary>
    /// A clip for every mechanic and ball state, and the level music for levels 1 to 99.
    /// </summary>
    static void SoundClips(SoundInfo info)
    {
        // Both lists are found by field name through reflection. Fill does not create list fields,
        // so each list must already exist on SoundInfo.
        foreach (var (field, type) in new[] { ("__mechanicSounds", typeof(MechanicType)), ("__statesSounds", typeof(Sytatro.States)) })
        {
            var list = Get<System.Collections.IList>(info, field);
            foreach (var value in Enum.GetValues(type))
            {
                // The element type comes from the list's generic argument. Passing true lets
                // Activator use a non-public constructor.
                var entry = Activator.CreateInstance(list.GetType().GetGenericArguments()[0], true);
                Set(entry, "Type", value);
                // Each enum value gets one entry whose single clip is named after the value.
                Set(entry, "Clips", new List<AudioClip> { new AudioClip(value.ToString()) });
                list.Add(entry);
            }
        }
        var levels = Get<System.Collections.IList>(info, "__levelsSounds");
        // A single range entry with one shared clip.
        var range = Activator.CreateInstance(levels.GetType().GetGenericArguments()[0], true);
        Set(range, "minLevel", 1);
        Set(range, "maxLevel", 100);
        Set(range, "clip", new AudioClip("LevelMusic"));
        levels.Add(range);
    }

    static void PopUps(GameObject root)
    {
        // The manager sits under the root, outside the canvas.
        var manager = Child(root, "PopUps").AddComponent<UIPopUpManager>();
        var buy = Add<UIBuyPopUp>(manager.gameObject, "Buy");
        Set(buy, "icons", new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() });
        Set(buy, "texts", new[] { "", "", "Blue Rocket", "Clownery", "Danger" });
        // The condition pop-up's open clip shows its goal list, which fills itself from the level when enabled.
        var condition = Add<UIConditionPopUp>(manager.gameObject, "Condition");
        // Fill created the Animator on the condition pop-up, so Get finds it.
        Get<Animator>(condition, "animator").Shows["isOn"] = Add<UIConditionList>(condition.gameObject, "Conditions", false).gameObject;
        var popUps = new UIBasePopUp[]
        {
            Add<UIMessagePopUp>(manager.gameObject, "Message"),
            buy,
            Add<UIRestorePopUp>(manager.gameObject, "Restore"),
            condition,
            Add<UICongratulationPopUp>(manager.gameObject, "Congratulation"),
            Shop(manager.gameObject)
        };
        // The types array pairs with popUps by index, six each: Message gets NewPackOpenned, Buy
        // gets Confirm, Restore gets Unlock, and the last three match their names. Reordering
        // either array changes which pop-up answers which type.
        var types = new[] { PopUpType.NewPackOpenned, PopUpType.Confirm, PopUpType.Unlock, PopUpType.Condition, PopUpType.Congratulation, PopUpType.Shop };
        for (int i = 0; i < popUps.Length; i++)
        {
            Set(popUps[i], "type", types[i]);
        }
        Set(manager, "popUpList", popUps);
    }

    /// <summary>
    /// The buy button and price of a pack for sale, shown while the pack is locked.
    /// </summary>
    static void PackBuy(GameObject lockGroup, int id)
    {
        // The buy button and the price both take the same pack id.
        Set(Add<UISoomlaPackButton>(lockGroup, "Buy"), "id", id);
        Set(Add<UISoomlaPackPrice>(lockGroup, "Price"), "id", id);
    }

    /// <summary>
    /// The shop pop-up: its contents list a row per hint pack, made from the row prefab.
    /// </summary>
    static UIShopPopUp Shop(GameObject popUps)
    {
        var shop = Add<UIShopPopUp>(popUps, "Shop");
        var contents = Child(shop.gameObject, "Contents").AddComponent<UISoomlaShop>();
        // The row prefab sits under an inactive Prefabs child of the shop, so it never shows
        // itself. It is set before Fill so Fill leaves it.
        Set(contents, "prefabVCPack", Add<UISoomlaVCPack>(Child(shop.gameObject, "Prefabs", false), "VCPack").gameObject);
        Fill(contents);
        return shop;
    }

    static List<ConditionDescription> Descriptions()
    {
        var list = new List<ConditionDescription>();
        // One description for each ConditionType value, each named after the value and given a
        // count of 3.
        foreach (ConditionType type in Enum.GetValues(typeof(ConditionType)))
        {
            var description = new ConditionDescription();
            Set(description, "_name", type.ToString());
            Set(description, "_type", type);
            Set(description, "count", 3);
            // useCount is true only for the star type.
            Set(description, "useCount", type == ConditionType.star);
            Set(description, "_sprite", new Sprite());
            list.Add(description);
        }
        return list;
    }
}
