// Plain stand-in for the Game Center achievements service, which does not exist here: no achievements are known.
using UnityEngine;

public class GameCenterBase
{
    public static int DoneAchievmentCount { get; protected set; }
}

public class GameCenter : GameCenterBase
{
    public static int AchievmentCount { get; private set; }

    public static void ShowAchievmentUI()
    {
        Debug.Log("GameCenter.ShowAchievmentUI()");
    }
}
