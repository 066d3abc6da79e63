/// <summary>
/// Texts of the native dialogs (title, message, yes, no) and of the daily reminders.
/// </summary>
public static class Names
{
    public static string[] RateFirst = { "Do you like the game?", "Tell us what you think.", "Yes", "No" };
    public static string[] RateYes = { "Rate us", "Would you rate the game in the store?", "Rate", "Later" };
    public static string[] RateNo = { "Feedback", "Would you tell us what to improve?", "Write", "No" };

    public static string[] PushBodyEveryDay =
    {
        "New levels are waiting for you!",
        "Your ball misses you. Come back and play!",
        "Can you get three stars today?"
    };
}
