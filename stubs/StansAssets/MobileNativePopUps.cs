// Stand-in for Stan's Assets Mobile Native Pop-ups (MobileNativeRateUs, MobileNativeDialog, MobileNativeMessage):
// showing a pop-up logs its texts and makes it the open one; it is answered only when the host calls
// MNPopUps.Answer (by default no answer is given). Plain; not the real plugin.
using System;
using UnityEngine;

public enum MNDialogResult
{
    RATED,
    REMIND,
    DECLINED,
    YES,
    NO
}

/// <summary>
/// Stand-in only: the pop-up on screen and the user's answer to it, given by the host.
/// </summary>
public static class MNPopUps
{
    /// <summary>
    /// The pop-up shown last and not answered yet (MobileNativeRateUs, MobileNativeDialog or MobileNativeMessage), or
    /// null.
    /// </summary>
    public static object Open { get; private set; }

    /// <summary>
    /// Answers the open pop-up: closes it, then raises its OnComplete with the result (a message ignores the result).
    /// </summary>
    public static void Answer(MNDialogResult result)
    {
        IMNPopUp popUp = Open as IMNPopUp;
        Open = null;
        if (popUp == null)
        {
            Debug.Log("MNPopUps: no pop-up open to answer " + result);
            return;
        }
        Debug.Log("MNPopUps: answered " + result);
        popUp.Complete(result);
    }

    internal static void Show(IMNPopUp popUp, string kind, params string[] texts)
    {
        Open = popUp;
        Debug.Log("MNPopUps: " + kind + " \"" + string.Join("\" \"", texts) + "\"");
    }
}

internal interface IMNPopUp
{
    void Complete(MNDialogResult result);
}

public class MobileNativeRateUs : IMNPopUp
{
    private readonly string[] texts;

    public MobileNativeRateUs(string title, string message, string yes, string later, string no)
    {
        texts = new string[] { title, message, yes, later, no };
    }

    public event Action<MNDialogResult> OnComplete;

    public void SetAppleId(string appleId)
    {
    }

    public void SetAndroidAppUrl(string appUrl)
    {
    }

    public void Start()
    {
        MNPopUps.Show(this, "rate us", texts);
    }

    void IMNPopUp.Complete(MNDialogResult result)
    {
        OnComplete?.Invoke(result);
    }
}

public class MobileNativeDialog : IMNPopUp
{
    public MobileNativeDialog(string title, string message)
        : this(title, message, "Yes", "No")
    {
    }

    public MobileNativeDialog(string title, string message, string yes, string no)
    {
        MNPopUps.Show(this, "dialog", title, message, yes, no);
    }

    public event Action<MNDialogResult> OnComplete;

    void IMNPopUp.Complete(MNDialogResult result)
    {
        OnComplete?.Invoke(result);
    }
}

public class MobileNativeMessage : IMNPopUp
{
    public MobileNativeMessage(string title, string message)
    {
        MNPopUps.Show(this, "message", title, message);
    }

    public event Action OnComplete;

    void IMNPopUp.Complete(MNDialogResult result)
    {
        OnComplete?.Invoke();
    }
}
