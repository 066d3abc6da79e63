/*
 * Loads the UI strings for the active language from XML text assets under Resources and writes
 * them into the assigned Text labels, flag objects and settings flag sprite. The first
 * LocaleManager to wake becomes the persistent instance. On the first run it assigns
 * CurrentLanguage from the system language; that setter saves a supported choice to PlayerPrefs
 * and calls UpdateUI. On later runs Awake calls UpdateUI directly. UpdateUI fills the static
 * TEXT_VALUES map, which GetText and GetPackName read from anywhere, while GetTableText parses a
 * separate tables file on every call.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class LocaleManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake. The static CurrentLanguage setter reaches SupportedLanguages
    /// and UpdateUI through it, so it must be assigned before that setter runs.
    /// </summary>
    private static LocaleManager _instance = null;

    /// <summary>
    /// The only languages the CurrentLanguage setter will store. Position i here pairs with
    /// LangFlags[i] and sprite_flag[i].
    /// </summary>
    [SerializeField]
    private SystemLanguage[] SupportedLanguages;

    /// <summary>
    /// Static, so the strings outlive scene loads and are shared by every GetText caller. It is
    /// rebuilt only when UpdateUI finds a language file.
    /// </summary>
    public static Dictionary<UI_TEXT, string> TEXT_VALUES = new Dictionary<UI_TEXT, string>();
    /// <summary>
    /// Raw id-to-text pairs from the last parsed ui file, before they are matched against the
    /// UI_TEXT names.
    /// </summary>
    private Dictionary<string, string> adapter_text = new Dictionary<string, string>();

    [Space(10)]
    [SerializeField]
    [Header("Окно Настройки")]
    private Text settingsText;
    [SerializeField]
    private Text resetText;
    [SerializeField]
    private Text aboutText;
    [SerializeField]
    private Text restoreText;
    [SerializeField]
    private Text languageText;

    [Space(10)]
    [SerializeField]
    [Header("Попапы")]
    private Text rainbowAssistText;
    [SerializeField]
    private Text popCongratulations;
    [SerializeField]
    private Text popSomeMissions;

    [SerializeField]
    private Text popCongreHeader;

    [SerializeField]
    private Text popMissionTitle;
    [SerializeField]
    private Text popMissionCondition;

    [SerializeField]
    private Text popRecoverySucces;
    [SerializeField]
    private Text popRecoveryOK;
    [SerializeField]
    private Text popRecoveryYours;

    [SerializeField]
    private Text popResetMessage;
    [SerializeField]
    private Text popResetYes;
    [SerializeField]
    private Text popResetNo;

    [SerializeField]
    private Text popRestart;
    [SerializeField]
    private Text popRestartTitle;
    [SerializeField]
    private Text popRestartValue;
    [SerializeField]
    private Text popRestartButton;

    [Space(10)]
    [SerializeField]
    [Header("Прочее")]
    private Text txtClickToFollow;
    [SerializeField]
    private Text txtLoading;
    [SerializeField]
    private Text txtLoading2;
    [SerializeField]
    private Text txtLoading3;

    [Space(10)]
    [SerializeField]
    [Header("Паки")]
    private Text txtPackLocked;
    [SerializeField]
    private Text txtPack0OpenBtn;
    [SerializeField]
    private Text txtPack1OpenBtn;
    [SerializeField]
    private Text txtPack2OpenBtn;
    [SerializeField]
    private Text txtPack3OpenBtn;
    [SerializeField]
    private Text txtPack4OpenBtn;

    [Space(10)]
    [SerializeField]
    [Header("Страны на флагах должны соответствовать порядку языков в массиве SupportLanguages")]
    private GameObject[] LangFlags;
    /// <summary>
    /// Indexed by the language's position in SupportedLanguages, with index 0 used when the
    /// language is not found.
    /// </summary>
    [SerializeField]
    private Sprite[] sprite_flag;

    [Space(10)]
    [SerializeField]
    private Image flagInSettings;

    public static LocaleManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            // Keeps the manager alive across scene loads, so the assigned labels must also survive
            // or be reassigned.
            DontDestroyOnLoad(gameObject);

            // GetInt returns 0 for a missing key, so this branch runs once per install. The setter
            // itself calls UpdateUI, so both branches refresh the UI exactly once.
            if (PlayerPrefs.GetInt("LangSelected") == 0)
            {
                CurrentLanguage = Application.systemLanguage;
                PlayerPrefs.SetInt("LangSelected", 1);
            }
            else
            {
                UpdateUI();
            }
        }
        else
        {
            if (this != _instance)
            {
                // Later copies remove themselves, so Instance and the saved language stay tied to
                // the first manager.
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Обновляет языковые строки в world-objects
    /// </summary>
    private void UpdateUI()
    {
        // Cleared even when no file is found, but TEXT_VALUES below is not.
        adapter_text.Clear();

        // Example: SystemLanguage.English gives "English", which is cut to "en", so the asset
        // loaded is Textes/en/ui from a Resources folder.
        string path = "Textes/" + CurrentLanguage.ToString().Substring(0, 2).ToLower() + "/ui";
        TextAsset _XmlFile = Resources.Load(path) as TextAsset;

        if (_XmlFile != null)
        {
            XmlTextReader textReader = new XmlTextReader(new StringReader(_XmlFile.text));

            while (textReader.Read())
            {
                // Every element with a non-empty id attribute contributes its text content through
                // ReadString. A second element with the same id makes Dictionary.Add throw.
                if (textReader.GetAttribute("id") != null && textReader.GetAttribute("id") != "")
                    adapter_text.Add(textReader.GetAttribute("id"), textReader.ReadString());
            }

            textReader.Close();

            // Only reached when the file loaded. If it is missing, the previous strings and label
            // texts stay in place.
            TEXT_VALUES.Clear();
            // XML ids must equal the enum member names exactly, for example "Settings". Members
            // with no matching id are left out, and GetText then returns an empty string for them.
            foreach (UI_TEXT value in Enum.GetValues(typeof(UI_TEXT)))
            {
                if (adapter_text.ContainsKey(value.ToString()))
                    TEXT_VALUES.Add(value, adapter_text[value.ToString()]);

            }


            settingsText.text = GetText(UI_TEXT.Settings);
            resetText.text = GetText(UI_TEXT.ResetGame);
            aboutText.text = GetText(UI_TEXT.About);
            restoreText.text = GetText(UI_TEXT.RestorePurchases);
            languageText.text = GetText(UI_TEXT.Language);


            rainbowAssistText.text = GetText(UI_TEXT.RainBowAssist);
            popCongratulations.text = GetText(UI_TEXT.YouHaveCompleteTheGame);
            popSomeMissions.text = GetText(UI_TEXT.HereSomeMissions);
            popCongreHeader.text = GetText(UI_TEXT.Congratulations);
            popMissionTitle.text = GetText(UI_TEXT.Missions);
            popMissionCondition.text = GetText(UI_TEXT.ToCompleteThisMission);
            popRecoverySucces.text = GetText(UI_TEXT.SuccesRecovery);
            popRecoveryOK.text = GetText(UI_TEXT.Awesome);
            popRecoveryYours.text = GetText(UI_TEXT.Yours);
            popResetMessage.text = GetText(UI_TEXT.AreYouSureYouWantToResetProgress);
            popResetYes.text = GetText(UI_TEXT.Yes);
            popResetNo.text = GetText(UI_TEXT.No);
            // One Restart string serves two labels: with a question mark added for the heading,
            // and upper-cased for the button.
            popRestart.text = GetText(UI_TEXT.Restart) + "?";
            popRestartTitle.text = GetText(UI_TEXT.WantToRestartLevel);
            popRestartValue.text = GetText(UI_TEXT.AllProgressWillBeLost);
            popRestartButton.text = GetText(UI_TEXT.Restart).ToUpper();


            txtClickToFollow.text = GetText(UI_TEXT.ClickToFollow);
            txtLoading.text = GetText(UI_TEXT.Loading);
            txtLoading2.text = GetText(UI_TEXT.Loading);
            txtLoading3.text = GetText(UI_TEXT.Loading);

            txtPackLocked.text = GetText(UI_TEXT.Locked);
            txtPack0OpenBtn.text = GetText(UI_TEXT.FBPage);
            txtPack1OpenBtn.text = GetText(UI_TEXT.NoConnection);
            txtPack2OpenBtn.text = GetText(UI_TEXT.NoConnection);
            txtPack3OpenBtn.text = GetText(UI_TEXT.NoConnection);
            txtPack4OpenBtn.text = GetText(UI_TEXT.NoConnection);


        }

        // Exactly one flag is active when the current language appears in SupportedLanguages. If
        // it does not, every flag is hidden.
        for (var i = 0; i < Instance.LangFlags.Length; i++)
        {
            if (Instance.SupportedLanguages[i] != CurrentLanguage)
            {
                Instance.LangFlags[i].SetActive(false );
            }
            else
            {
                Instance.LangFlags[i].SetActive(true);
            }
        }

        var index = FindLanguageIndexInArray(SupportedLanguages, CurrentLanguage);

        // FindLanguageIndexInArray returns -1 for an unsupported language, which falls back to
        // sprite 0. Example: an index of 2 shows sprite_flag[2], and an index of -1 shows
        // sprite_flag[0].
        flagInSettings.sprite = sprite_flag[index > 0 ? index : 0];

    }

    public static SystemLanguage CurrentLanguage
    {
        // An unset key (first run on an unsupported system language) reads as English.
        get { return (SystemLanguage)PlayerPrefs.GetInt("LANGUAGE", (int)SystemLanguage.English); }
        set
        {
            // A value that is not in SupportedLanguages leaves the stored language unchanged.
            // UpdateUI still runs, using whatever is stored.
            foreach (SystemLanguage lang in Instance.SupportedLanguages)
            {
                if (lang == value)
                {
                    PlayerPrefs.SetInt("LANGUAGE", (int)value);
                }
            }
            Debug.Log(string.Format("<b>Locale Manager: Language {0}</b>", CurrentLanguage.ToString()));
            Instance.UpdateUI();
        }
    }

    /// <summary>
    /// Returns an empty string rather than null for keys the current language file lacks.
    /// </summary>
    public static string GetText(UI_TEXT key)
    {
        if (TEXT_VALUES.ContainsKey(key))
        {
            return TEXT_VALUES[key];
        }
        return String.Empty;
    }

    /// <summary>
    /// Returns the first matching index, or -1 when the language is absent.
    /// </summary>
    public static int FindLanguageIndexInArray(SystemLanguage[] languages, SystemLanguage lang)
    {
        for (int i = 0; i < languages.Length; i++)
        {
            if (lang.Equals(languages[i])) return i;
        }
        return -1;
    }

    /// <summary>
    /// Maps pack ids 0 to 4 to their localized names. Any other id yields an empty string.
    /// </summary>
    public static string GetPackName(int packId)
    {
        switch (packId)
        {
            case 0: return GetText(UI_TEXT.Bonus);
            case 1: return GetText(UI_TEXT.Tutorial);
            case 2: return GetText(UI_TEXT.BlueRocketLevelPack);
            case 3: return GetText(UI_TEXT.ClowneryLevelPack);
            case 4: return GetText(UI_TEXT.DangerLevelPack);
            default: return String.Empty;
        }
    }

    /// <summary>
    /// Обновляет строки в табличках на миссиях 
    /// </summary>
    public static string GetTableText(string id)
    {
        
		// Reloads and reparses the tables asset on every call; nothing is cached. Example: English
		// reads Textes/en/tables.
		string path = "Textes/" + CurrentLanguage.ToString().Substring(0,2).ToLower() + "/tables";
		
		TextAsset _XmlFile = Resources.Load(path) as TextAsset;
		
		if(_XmlFile != null)
		{
	        XmlTextReader textReader = new XmlTextReader (new StringReader (_XmlFile.text));

	        // Moves to the first element named "tip" followed by the id. Example: id "7" finds the
	        // tip7 element and returns its text content.
	        if (textReader.ReadToFollowing ("tip" + id))
	        {
	            string mis_text = textReader.ReadString (); 
	            textReader.Close ();

	            return mis_text;
	        }

	        textReader.Close ();
	        // Unlike GetText, a missing element or a missing file yields null, so callers must
	        // handle null.
	        return null;
    	}
    	
    	return null;
    }


    /// <summary>
    /// Each member name doubles as the id looked up in the ui XML file, so renaming a member needs
    /// the same change in every language file.
    /// </summary>
    public enum UI_TEXT
    {
        RainBowAssist,
        TryHelpOfRainBowMagic,
        NoConnection,
        YouHaveCompleteTheGame,
        HereSomeMissions,
        ToCompleteThisMission,
        WinInSecondsOrLessS,
        WinInSecondsOrLessP,
        MakeJumpOrLessS,
        MakeJumpOrLessP,
        CollectStarsNoS,
        CollectStarsNoP,
        CollectStarsOneS,
        CollectStarsOneP,
        CollectStarsTwoS,
        CollectStarsTwoP,
        CollectStarsThreeS,
        CollectStarsThreeP,
        MakeTrampJumpsOrLessS,
        MakeTrampJumpsOrLessP,
        DontTouchPunchingbagsS,
        DontTouchPunchingbagsP,
        DontTouchFlagsS,
        DontTouchFlagsP,
        SmashLessBananasS,
        SmashLessBananasP,
        BurstBublesLessS,
        BurstBublesLessP,
        DestroyLessBricksS,
        DestroyLessBricksP,
        DontTouchFlameS,
        DontTouchFlameP,
        DontTouchGlovesS,
        DontTouchGlovesP,
        WantToRestartLevel,
        AllProgressWillBeLost,
        Restart,
        AreYouSureYouWantBuyPack,
        Hints,
        BlueRocketLevelPack,
        ClowneryLevelPack,
        DangerLevelPack,
        Yours,
        Awesome,
        Bonus,
        UpcomingLevels,
        ClickToFollow,
        Locked,
        Settings,
        ResetGame,
        AreYouSureYouWantToResetProgress,
        TapToUnlockLevels,
        CrownsToUnlock,
        NeedStartsToUnlock,
        Congratulations,
        About,
        RestorePurchases,
        Language,
        Missions,
        SuccesRecovery,
        Yes,
        No,
        Cloud,
        ProgressFromCloud,
        ComingSoon,
        Tutorial,
        Level,
        IsComplete,
        Loading,
        LoginFB,    
        NeedMoreStars,
        FBPage,
        LikeThisGame,
        RateUs
    }

}
