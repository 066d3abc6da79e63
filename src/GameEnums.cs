/// <summary>
/// Goal kinds a level can count and set conditions on; the names are the XML values of ConditionInfo.Type.
/// </summary>
public enum ConditionType
{
    time,
    jump,
    star,
    trump,
    punchbag,
    flag,
    banana,
    bubble,
    brick,
    flame,
    glove
}

/// <summary>
/// State of one mode of a level in the saved progress. Closed is the menus' name for a level that is not open yet.
/// </summary>
public enum ModeState
{
    Blocked,
    Opened,
    Passed,
    Closed = Blocked
}

/// <summary>
/// Boosts a mode may list; no boost is defined yet.
/// </summary>
public enum BoostType
{
    None
}

public enum UIState
{
    MainMenu,
    PackMenu,
    LevelMenu,
    GameMenu,
    GameWin,
    Settings
}

public enum PopUpType
{
    Condition,
    Confirm,
    Congratulation,
    NewPackOpenned,
    Shop,
    Unlock
}

/// <summary>
/// Where the restart pop-up goes once confirmed; it arrives as a boxed int.
/// </summary>
public enum CloseLevelType
{
    LevelMenu,
    NextLevel,
    RestartLevel
}

public enum SoundType
{
    Music,
    Effects
}

public enum DirectionEnum
{
    Up,
    Down,
    Left,
    Right
}

public enum FileType
{
    xml
}

public enum FilePathType
{
    dataPath,
    persistantDataPath
}

/// <summary>
/// Facebook connection: None before a login, Login once logged in, User once the user's data is known.
/// </summary>
public enum FBState
{
    None,
    Login,
    User
}
