/*
 * Tracks the player's progress through packs of levels, saves it as XML through a saver-loader,
 * and matches it to the pack layout that PacksInfo gives. PackProgress, LevelProgress and
 * ModeProgress form the serialized tree. The Progress component holds the list, and Awake stores
 * that component in a static singleton, so every static member needs Awake to have run. Awake
 * loads the saved file, reconciles it with the configuration, then unlocks packs. SetProgress
 * records a result, opens the next level, runs the unlock rules again, saves, and raises the
 * static events that listeners use to refresh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

//серилизованные классы для определения прогресса
[System.Serializable]
public class PackProgress
{
    public int Id;
    //открыт ли пак
	public bool IsOpen;
    public bool IsStarBase;
	//собранные уровни
	public LevelProgress[] Levels = new LevelProgress[0];

    //конструктор
	public PackProgress(PackInfo info)
	{
		// Builds one LevelProgress per configured level, in the same order, and each starts
		// Blocked. The pack starts closed until an unlock rule opens it.
		Id = info.Id;
		IsOpen = false;
		List<LevelProgress> tempLevels = new List<LevelProgress>();
		foreach(var l in info.Levels)
		{
			tempLevels.Add(new LevelProgress(l));
		}
		Levels = tempLevels.ToArray();
		IsStarBase = info.IsStarBase;
	}
    //конструктор - десерелизация(создание из файла)
    public PackProgress()
    {
        
    }
    //завершен ли весь пак
	public bool IsPassed{
		get{
			// Looks for the level whose Id equals the array length minus one, for example Id 9 in
			// a 10-level pack, and reports whether its day mode is Passed. If no level has that
			// Id, the pack counts as not passed.
			foreach(var i in Levels){
				if(i.Id == Levels.Length - 1)
				{
					return (i.DayMode.State == ModeState.Passed) ? true : false;
				}
			}
			return false;
		}
	}
    //получены ли все звезды
	public bool IsAllStars{
		get{
			// Each level can give at most three stars, so a 10-level pack needs 30.
			return StarCount == Levels.Count() * 3;
		}
	}
    //количество имеющихся звезд
	public int StarCount{
		get{
			var result = 0;
			foreach(var level in Levels){
				result += level.DayMode.StarCount;
			}
			return result;
		}
	}
    //количество полученных медалей
	public int MedalCount{
		get{
			var result = 0;
			foreach(var level in Levels){
				result += level.DayMode.IsMedal ? 1 : 0;
			}
			return result;
		}
	}
    //полученные при прохождении основного пака бонусные звезды
	public int BonusStarCount
    {
        get
        {
            // Star-base packs add nothing here; every other pack adds its whole star count.
            return IsStarBase ? 0 : StarCount;
        }
    }
    //количество уровней
	public int LevelCount{
		get{
			return Levels.Length;
		}
	}
    //максимальный id уровня (день, ночь)
	public int LastLevelId
	{
		get{
			// Enumerable.Max throws on an empty Levels array, so this needs at least one level.
			return Levels.Max(level => level.Id);
		}
	}
    //спрогнозировать открыт следующий уровень или нет (можно потом открыть)
	public bool GetNextOpened(int levelId, bool isDayMode, ref int nextLevelId, ref bool nextIsDayMode)
	{
		// The ref values are written even when the method returns false. Example: with levels 0–4,
		// finishing level 4 in day mode finds no level 5, so the target becomes level 0 with the
		// night flag, and that level's mode decides the result.
		nextLevelId = levelId + 1;
		nextIsDayMode = isDayMode;
		var nextMode = GetProgress(nextLevelId, nextIsDayMode);
		//если после последнего уровня дня был уровень ночи
		if(nextMode == null && isDayMode)
		{
			nextLevelId = 0;
			nextIsDayMode = false;
            //проверка switch
			nextMode = GetProgress(nextLevelId, nextIsDayMode);
		}
		// A missing mode and a Blocked one both mean the player cannot move on; Opened and Passed
		// both allow it.
		return (nextMode != null) ? (nextMode.State != ModeState.Blocked) : false;
	}
	public bool GetLastOpened(ref int lastLevelId, ref bool lastIsDayMode){
		// Takes the first level in array order whose day mode is Opened, not the one with the
		// highest Id.
		var lastOpenedLevel = Levels.Where(x => x.DayMode.State == ModeState.Opened).FirstOrDefault();
		if(lastOpenedLevel == null){
			return false;
		}
		lastLevelId = lastOpenedLevel.Id;
		// The filter above already requires Opened, so this is true whenever the method returns
		// true.
		lastIsDayMode = lastOpenedLevel.DayMode.State == ModeState.Opened;
		return true;
	}
	public LevelProgress GetProgress(int levelId){
		// Returns null when no level has this Id; if Ids repeat, the first match wins.
		return Levels.Where(level => level.Id == levelId).FirstOrDefault();
	}
	public ModeProgress GetProgress(int levelId, bool isDayMode){
		// A missing level makes the chained call throw; the exception is swallowed, so callers
		// just get null.
		try{
			return GetProgress(levelId).GetProgress(isDayMode);
		}
		catch(Exception){
		}
		return null;
	}
}

[System.Serializable]
public class LevelProgress{
	public int Id;
	public ModeProgress DayMode;
    public LevelProgress(LevelInfo info)
    {
        this.Id = info.Id;
        this.DayMode = new ModeProgress(info.DayMode);
    }
    public LevelProgress()
    {

    }
	public ModeProgress GetProgress(bool isDayMode){
		// The flag is not read: every lookup returns the day mode, so night-mode requests reach
		// the same data.
		return DayMode;
	}
}

[System.Serializable]
public class ModeProgress{
	//состояние открыт/закрыт
	public ModeState State;
	// количество полученных звезд
	public int StarCount;
	// получена ли медаль
	public bool IsMedal;
	/// <summary>
	/// The info argument is not read; every new mode starts Blocked, with no stars and no medal.
	/// </summary>
	public ModeProgress(ModeInfo info){
		StarCount = 0;
		State = ModeState.Blocked;
		IsMedal = false;
	}
    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to rebuild objects from the save
    /// file, and the other empty constructors here serve the same purpose.
    /// </summary>
    public ModeProgress()
    {

    }
}

[System.Serializable]
public class PackProgressList
{
}

public class Progress : MonoBehaviour {
	//путь до сохранения (имя файла)
    private static string path;
	//объект, с помощью которого осуществляется считывание\запись
    private ISaverLoader saverLoader;

	//прогресс всех паков
	public List<PackProgress> packsProgress = new List<PackProgress>();

    #region Log 
    public static Response Response = new Response("<b><color=teal>PROGRESS</color></b>.", true);
    #endregion

    #region Events
    /// <summary>
    /// An event with no subscribers is null, which is why each raise below checks for null first.
    /// </summary>
    public static event Action<PackProgress> ActionPackUpdate;
    public static event Action<int, LevelProgress> ActionLevelUpdate;
    public static event Action<int> ActionMedalCount;
    public static event Action<int> ActionBonusStar;
    public static event Action ActionSetProgress;
    #endregion
    #region необходимое количество медалей для открытия определенного количества уровней
    public static int[] MedalToUnlock
    { 
        get
        {
            // A new array is built on each read. Entry i is the medal total that opens bonus
            // levels i*5 to i*5+4, so 0 medals already opens levels 0–4.
            return new int[] { 0, 16, 32, 48, 64 }; 
        }
    }
    #endregion

    //Статическая функция - открыт ли бинусный уровень
    public static bool IsUnlocked(int bonusLevel)
    {
        // Returns false for every bonusLevel.
        return false;
    }
    //получить программу всех паков
    public static List<PackProgress> PackProgress
    {
        get
        {
            return i.packsProgress;
        }
    }

	/*
		Считывание и подготовка всего прогресса
	*/
	void Awake(){
		path = GameInfo.ProgressPath;
        Response.Log("Path = " + path);
        // The save file lives in the persistent data folder, under the configured name plus
        // ".txt".
        saverLoader = new SaverLoader(Application.persistentDataPath + "/" + path + ".txt");
        // This must be set before UnLockPacks, because the unlock rules and the static GetProgress
        // reach the list through this field.
        i = this;
		SyncToInfo();
        //проходим все паки - открыт/закрыт пак
        UnLockPacks();
        // From now on, a Login or User state opens pack 0.
        FacebookManager.FBStateAction += UnLockFacebookPack;
	}
	//запись прогресса
	public static void SetProgress(int packId, int levelId, bool isDayMode, int starCount, bool isMedal){
		// Re-reads the save file and reconciles it with the configuration before changing
		// anything, so the change is applied on top of the stored state.
		i.SyncToInfo();
		var info = PacksInfo.GetInfo(packId);
		var pack = GetProgress(packId);
		var level = pack.GetProgress(levelId);
		var mode = level.GetProgress(isDayMode);
		// Keeps the best result: replaying with 1 star after an earlier 3 leaves 3.
		mode.StarCount = Mathf.Max(mode.StarCount, starCount);
		mode.State = ModeState.Passed;
		
		// Medals count only in star-base packs and only the first time. The event carries the new
		// total across all packs.
		if(info.IsStarBase && isMedal && !mode.IsMedal){
			mode.IsMedal = true;
			if(ActionMedalCount != null){
				ActionMedalCount(MedalCount);
			}
		}
		if(ActionLevelUpdate != null){
			ActionLevelUpdate(packId, level);
		}
		if(ActionPackUpdate != null){
			ActionPackUpdate(pack);
		}
		if(ActionBonusStar != null){
			ActionBonusStar(BonusStarCount);
		}
		//если день и базовый концерт - пытаемся открыть следующий уровень
        if (isDayMode && info.IsStarBase && levelId < PacksInfo.GetInfo(packId).Levels.Count - 1)
        {
			// Only a day-mode finish in a star-base pack opens the next level, and never from the
			// last level: in a 10-level pack, finishing level 9 opens nothing.
			TryToOpenLevel(packId, levelId + 1);
		}

        // Finishing a level may have pushed the totals past a pack or bonus threshold, so the
        // unlock rules run again before the save.
        UnLockPacks();
        UnlockBonusLevels(0);

		i.Save();
        Response.Log(string.Format("Set progress pack{0}, level {1} : Medal {2}, Starts {3}", packId, levelId, isMedal, starCount));
        if(ActionSetProgress != null)
        {
            ActionSetProgress();
        }
	}
	public static void TryToOpenLevel(int packId, int LevelId){
		var level = GetProgress(packId, LevelId);
		// Only a Blocked mode is opened; an Opened or Passed one is left alone, and a missing
		// level is ignored.
		if(level != null && level.DayMode.State == ModeState.Blocked){
			level.DayMode.State = ModeState.Opened;
			if(ActionLevelUpdate != null)
			{
				ActionLevelUpdate(packId, level);
			}
		}
	}
    public static void UnlockBonusLevels(int packId)
    {
        var pack = GetProgress(packId);
        // Each threshold is checked on its own. Example: 20 medals meets 0 and 16, so levels 0–9
        // of the pack open; 32 is not met, so levels 10–14 keep their state.
        for (int i = 0; i < MedalToUnlock.Length; i ++)
        {
            if(MedalCount >= MedalToUnlock[i])
            {
                for(int j = i * 5; j < (i + 1) * 5; j ++)
                {
                    var level = pack.GetProgress(j);
                    if(level.DayMode.State == ModeState.Blocked)
                    {
                        level.DayMode.State = ModeState.Opened;
                    }
                }
            }
        }
    }
    //открыть все возможные паки
    public static void UnLockPacks()
    {
        // Covers every configured pack. Pack 0 is never opened here; only its bonus levels are
        // checked again.
        foreach(var pack in PacksInfo.PackInfo)
        {
            //если уровень != бесплатному
            if (pack.Id != 0)
            {
                //если необходимо звезд >= полученных
                if (pack.IsStarBase && StarCount >= pack.MinStarCount)
                {
                    // A star-base pack opens when the total stars across all packs reach its
                    // MinStarCount.
                    UnLockPack(pack.Id);
                }
                //если необходимо медалей >= полученных
                if (!pack.IsStarBase && MedalCount >= pack.MinStarCount)
                {
                    // Other packs compare the total medal count against the same MinStarCount
                    // field.
                    UnLockPack(pack.Id);
                }
            }
            //бесплатный уровень
            else
            {
                UnlockBonusLevels(0);
            }
        }
    }
    public static void UnLockPack(int packId)
    {
        var packProgress = GetProgress(packId);
        var levelProgress = GetProgress(packId, 0);
        // Returning early for an open pack limits the events and the save to the first unlock.
        if(packProgress.IsOpen)
            return;
        Response.Log(string.Format("UnLockPack({0})", packId));
        packProgress.IsOpen = true;
        // Opening a pack also opens the day mode of its first level.
        levelProgress.DayMode.State = ModeState.Opened;
        if(ActionPackUpdate != null)
        {
            ActionPackUpdate(packProgress);
        }
        if(ActionLevelUpdate != null)
        {
            ActionLevelUpdate(packId, levelProgress);
        }
        i.Save();
    }
    private static void UnLockFacebookPack(FBState state)
    {
        if(state == FBState.Login || state == FBState.User)
        {
            Response.Log("UnLockFacebookPack");
            UnLockPack(0);
        }
    }
	//можно ли перейти
    public static bool GetNextOpenedMode(int packId, int levelId, bool isDayMode, ref int nextLevelId, ref bool nextIsDayMode)
    {
        var pack = GetProgress(packId);
        var result = pack.GetNextOpened(levelId, isDayMode, ref nextLevelId, ref nextIsDayMode);
        if (result)
        {
            return true;
        }
        return false;
    }
	public static bool GetLastOpenedMode(int packId, ref int lastLevelId, ref bool lastIsDayMode){
		var pack = GetProgress(packId);
		return pack.GetLastOpened(ref lastLevelId, ref lastIsDayMode);
	}
	//Синхронизация / переинициализация всего прогресса
	[ContextMenu("Sync Progress To Static Info(RESET PROGRESS")]
	void SyncToInfo(){
		//считывание
		var packProgress = new List<PackProgress>();
        // If loading fails, the error is logged and the list may come back null. The code below
        // goes on either way and builds fresh progress where needed.
        var result = saverLoader.Load(ref packProgress);
        if (!result)
        {
            Response.LogError("Sync() failed");
        }
		var tempPackProgress = new List<PackProgress>();
		//если нет загружающихся
		if(packProgress == null){
			packProgress = new List<PackProgress>();
		}
		//если каждый пак новый (не загружен) - создать новый прогресс на пак
		foreach(var packInfo in PacksInfo.PackInfo){
			var progress = packProgress.Where(x => x.Id == packInfo.Id).FirstOrDefault();
			// A saved pack is kept only if its level count matches the configuration; otherwise it
			// gets fresh progress. For example, a saved 20-level pack checked against a 25-level
			// configuration loses its stars and its open state. Saved packs whose Id is no longer
			// configured are dropped, and the order follows PacksInfo.
			if(progress == null || 
			   (progress != null && IsChanged(progress, packInfo))){
				tempPackProgress.Add(new PackProgress(packInfo));
			}
			else{
				tempPackProgress.Add(progress);
			}
		}
		// The star-base flag always follows the configuration, even for packs kept from the save.
		foreach(var t in tempPackProgress){
			t.IsStarBase = PacksInfo.GetInfo(t.Id).IsStarBase;
		}
		packsProgress = tempPackProgress;
		// Writes the reconciled list back at once.
		Save();
	}
    //проверка - изменен ли конфигурационный файл относительно полученного
    static bool IsChanged(PackProgress pack, PackInfo info)
    {
        // Only the level count is compared; any other difference leaves the saved progress in
        // place.
        if (pack.Levels.Length != info.Levels.Count)
        {
            return true;
        }
        return false;
    }
	//сохранение
	[ContextMenu("save")]
	void Save(){
        bool result;
        result = saverLoader.Save(packsProgress);
        if (!result)
        {
            Response.LogError("Save() failed");
        }
	}
	// тестируем
	[ContextMenu("Load")]
	void Load(){
		bool result;
        //получаем прогресс и записываем в packsProgress
        result = saverLoader.Load(ref packsProgress);
        if (packsProgress == null)
        {
            packsProgress = new List<PackProgress>();
        }
        if (!result)
        {
            Response.LogError("Load() failed");
            packsProgress = new List<PackProgress>();
        }
    }
    #region ResetFunctions
    //сброс всего
    public static void ResetProgress()
    {
        Response.Log("ResetProgress()");
        // Saving the empty list first means SyncToInfo reads it back and builds fresh progress for
        // every configured pack.
        i.packsProgress = new List<PackProgress>();
        i.Save();
        i.SyncToInfo();
        // With zero stars and medals, this opens only packs whose MinStarCount is at most 0, plus
        // levels 0–4 of pack 0.
        UnLockPacks();

        var mark = "openfirstlevelonlyfirsttime";
        if(PlayerPrefs.HasKey(mark))
            PlayerPrefs.DeleteKey(mark);

        BoolParameter isRateApp = new BoolParameter("isNeeedRateApp");
        isRateApp.Value = false;
        PlayerPrefs.SetInt("CompleteAllOfPacks", 0);
    }
    //открываем все паки
    public static void UnLockAllProgress()
    {
        // These debug unlocks open every pack, mark every level Passed and save, without raising
        // any event.
        Response.Log("UnLockAllProgress()");
        foreach(var pack in i.packsProgress)
        {
            var info = PacksInfo.GetInfo(pack.Id);
            pack.IsOpen = true;
            foreach(var level in pack.Levels)
            {
                // Stars and medals stay as they were.
                level.DayMode.State = ModeState.Passed;
            }
        }
        i.Save();
    }
    //открываем все паки и ставим алмазы, если паки основные
    public static void UnLockAllProgressWithMedal()
    {
        Response.Log("UnLockAllProgress()");
        foreach (var pack in i.packsProgress)
        {
            var info = PacksInfo.GetInfo(pack.Id);
            pack.IsOpen = true;
            foreach (var level in pack.Levels)
            {
                level.DayMode.State = ModeState.Passed;
                if(info.IsStarBase)
                    level.DayMode.IsMedal = true;
            }
        }
        i.Save();
    }
    //открываем все паки по 3 звезды
    public static void UnLockAllProgressWithThreeStars()
    {
        Response.Log("UnLockAllProgress()");
        foreach (var pack in i.packsProgress)
        {
            var info = PacksInfo.GetInfo(pack.Id);
            pack.IsOpen = true;
            foreach (var level in pack.Levels)
            {
                level.DayMode.State = ModeState.Passed;
                level.DayMode.StarCount = 3;
            }
        }
        i.Save();
    }
    //открываем все паки по 0 -2 звезды
    public static void UnLockAllProgressRandom()
    {
        Response.Log("UnLockAllProgress()");
        foreach (var pack in i.packsProgress)
        {
            var info = PacksInfo.GetInfo(pack.Id);
            pack.IsOpen = true;
            foreach (var level in pack.Levels)
            {
                level.DayMode.State = ModeState.Passed;
                // The integer Range excludes its upper bound, so each level gets 0, 1 or 2 stars;
                // star-base levels get a medal with about even odds.
                level.DayMode.StarCount = UnityEngine.Random.Range(0, 3);
                if (info.IsStarBase)
                    level.DayMode.IsMedal = UnityEngine.Random.Range(0f, 1f) > 0.5f;
            }
        }
        i.Save();
    }
    #endregion
    public static int StarCount{
		get{
			var result = 0;
			// The totals are recomputed on every read by summing the packs.
			foreach(var pack in i.packsProgress){
				result += pack.StarCount;
			}
			return result;
		}
	}
	public static int MedalCount{
		get{
			var result = 0;
			foreach(var pack in i.packsProgress){
				result += pack.MedalCount;
			}
			return result;
		}
	}
	public static int BonusStarCount{
		get{
			var result = 0;
			foreach(var pack in i.packsProgress){
				result += pack.BonusStarCount;
			}
			return result;
		}
	}
	/// <summary>
	/// A missing pack or level throws inside this call and comes back as null.
	/// </summary>
	public static ModeProgress GetProgress(int packId, int levelId, bool IsDayMode){
		try{
			return GetProgress(packId).GetProgress(levelId, IsDayMode);
		}
		catch (Exception){
		}
		return null;
	}
	public static LevelProgress GetProgress(int packId, int levelId){
		try{
			return GetProgress(packId).GetProgress(levelId);
		}
		catch (Exception){
		}
		return null;
	}
	public static PackProgress GetProgress(int packId){
		// Returns null for an unknown pack Id.
		return i.packsProgress.Where(pack => pack.Id == packId).FirstOrDefault();
	}
	public static int LastPackId
	{
		get{
            // Starts at 0, so an empty list gives 0.
            int lastId = 0;
            var packsProgress = Progress.PackProgress;
            foreach (var pack in packsProgress)
            {
                if (pack.Id > lastId)
                {
                    lastId = pack.Id;
                }
            }
            return lastId;
		}
	}
	//последний пройденный пак
    public static int LastOpenedPackId
    {
        get
        {
            // -1 means no pack is open.
            int lastId = -1;
            var packsProgress = Progress.PackProgress;
            foreach (var pack in packsProgress)
            {
                if (pack.IsOpen && pack.Id > lastId)
                {
                    lastId = pack.Id;
                }
            }
            return lastId;
        }
    }
    //узначать последний открытый уровень
    public static int LastOpenedLevelId(int packId)
    {
        var progress = GetProgress(packId);
        // Returns the first Opened level in array order, or -1 when there is none.
        foreach (var level in progress.Levels)
        {
            if (level.DayMode.State == ModeState.Opened)
            {
                return level.Id;
            }
        }
        return -1;
    }
    #region Singleton
    /// <summary>
    /// Set in Awake; null until then.
    /// </summary>
    private static Progress i;
    #endregion
}
