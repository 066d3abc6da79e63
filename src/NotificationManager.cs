/*
 * Static wrappers around native mobile dialogs that drive the rate-the-app prompt. ShowRatePopUp
 * starts a two-step dialog chain unless isNotNeedRateApp is set. A yes at the first step leads to
 * the rating dialog, and a no leads to the feedback dialog. Answers are reported through
 * ActionResult. RatePopUp instead shows the native rate-us popup, and its result updates the same
 * flag in OnRatePopUpClose. The Message and two-string Dialog overloads only attach logging
 * handlers.
 */
using UnityEngine;
using System;

[Serializable]
public class NotificationManager
{
    static Response Responce = new Response("<color=magenta>NotificationManager</color>.", true);

    /// <summary>
    /// Once Value is true, ShowRatePopUp and ShowDialogPopUp do nothing.
    /// </summary>
    public static BoolParameter isNotNeedRateApp = new BoolParameter ("isNeeedRateApp");

    /// <summary>
    /// The first argument is the answer to the first dialog and the second argument is the answer
    /// to the follow-up dialog. For example, yes then no reports (true, false).
    /// </summary>
    public static Action<bool, bool> ActionResult;

    public static void ShowRatePopUp()
    {
        if (!isNotNeedRateApp.Value)
            ShowDialogPopUp(Names.RateFirst, Names.RateNo, Names.RateYes);
    }

    public static void ShowDialogPopUp(string[] texts, string[] noTexts, string[] yesTexts)
    {
        if (!isNotNeedRateApp.Value)
        {

            // Names.RateFirst supplies the title, message and button labels of the first dialog.
            // Its yes and no handlers each open a second dialog.
            Dialog(Names.RateFirst,
                () =>
                {
                    Dialog(Names.RateYes,
                        () =>
                        {
                            // The flag is set only when the player agrees again before the store
                            // link opens. Declining at this step leaves it false, so the prompt
                            // can return.
                            isNotNeedRateApp.Value = true;
                            Application.OpenURL(GameInfo.linkToOpenRateApp);
                            if (ActionResult != null)
                                ActionResult(true, true);
                        },
                        () =>
                        {
                            if (ActionResult != null)
                                ActionResult(true, false);
                        });
                },
                () =>
                {
                    // A no at the first step sets the flag before the feedback dialog appears, so
                    // the prompt is not shown again whatever the next answer is.
                    isNotNeedRateApp.Value = true;
                    Dialog(Names.RateNo,
                        () =>
                        {
                            if (ActionResult != null)
                                ActionResult(false, true);
                            // The result is reported before the email link is opened.
                            Application.OpenURL(GameInfo.linkToOpenEmail);
                        },
                        () =>
                        {
                            if (ActionResult != null)
                                ActionResult(false, false);
                        });
                });
        }
    }

    /// <summary>
    /// The store ids are set before Start shows the popup. The close handler decides whether the
    /// prompt may appear again.
    /// </summary>
    public static void RatePopUp(string title, string message, string yes, string later, string no)
    {
        MobileNativeRateUs popup = new MobileNativeRateUs(title, message, yes, later, no);

        popup.SetAppleId(GameInfo.appleId);
        popup.SetAndroidAppUrl(GameInfo.apdroidAppUrl);

        popup.OnComplete += OnRatePopUpClose;
        popup.Start();
    }

    public static void Dialog(string title, string message)
    {
        MobileNativeDialog dialog = new MobileNativeDialog(title, message);

        dialog.OnComplete += OnDialogClose;
    }

    /// <summary>
    /// The texts array must hold exactly four items: title, message, yes label and no label. Any
    /// other length shows nothing, and neither callback runs.
    /// </summary>
    public static void Dialog(string[] texts, Action OnCompleteActionYes, Action OnCompleteActionNo)
    {
        if (texts.Length == 4)
            Dialog(texts[0], texts[1], texts[2], texts[3], OnCompleteActionYes, OnCompleteActionNo);
    }

    public static void Dialog(string title, string message, string yes, string no, Action OnCompleteActionYes, Action OnCompleteActionNo)
    {
        MobileNativeDialog dialog = new MobileNativeDialog(title, message, yes, no);

        // Only YES and NO reach a callback, and other results are ignored. The callback for the
        // chosen button must not be null, or Invoke throws.
        dialog.OnComplete += (MNDialogResult result) =>
        {
            switch (result)
            {
                case MNDialogResult.YES:
                    OnCompleteActionYes.Invoke();
                    break;

                case MNDialogResult.NO:
                    OnCompleteActionNo.Invoke();
                    break;
            }
        };
    }

    public static void Message(string title, string message)
    {
        MobileNativeMessage msg = new MobileNativeMessage(title, message);

        msg.OnComplete += OnMessageClose;
    }

    private static void OnMessageClose()
    {
        Responce.Log(string.Format("OnMessageClose()"));
    }

    /// <summary>
    /// RATED and DECLINED stop future prompts, and REMIND allows them again. Other results leave
    /// the flag unchanged.
    /// </summary>
    static void OnRatePopUpClose(MNDialogResult result)
    {
        Responce.Log("OnRatePopUpClose " + result);
        switch (result)
        {
            case MNDialogResult.RATED:
            case MNDialogResult.DECLINED:
                isNotNeedRateApp.Value = true;
                break;
            case MNDialogResult.REMIND:
                isNotNeedRateApp.Value = false;
                break;
        }
    }
    /// <summary>
    /// The only effect is logging the result.
    /// </summary>
    static void OnDialogClose(MNDialogResult result)
    {
        switch (result)
        {
            case MNDialogResult.YES:
                break;

            case MNDialogResult.NO:
                break;
        }

        Responce.Log(string.Format("OnDialogClose({0})", result));
    }
}
