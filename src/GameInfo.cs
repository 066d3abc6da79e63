/// <summary>
/// Save file names and the game's outside links (placeholders until the store pages exist).
/// </summary>
public static class GameInfo
{
    public static string ProgressPath = "progress";
    public static string StoreProgressPath = "storeProgress";

    public static string appleId = "000000000";
    public static string apdroidAppUrl = "market://details?id=com.example.ballgame";
    public static string linkToOpenRateApp = apdroidAppUrl;
    public static string LinkToPaid = "market://details?id=com.example.ballgame.full";
    public static string linkToOpenEmail = "mailto:support@example.com";
    public static string facebookOpenPage = "https://www.example.com/ballgame";
}
