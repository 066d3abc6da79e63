/*
 * Queues pop-up messages and shows them one at a time through the matching registered pop-up.
 * Adding a message shows it at once only when nothing is on screen. When the shown pop-up raises
 * ActionClose, the manager waits one real-time second and then shows the next queued message. If
 * the queue is empty, it clears the current pop-up instead. Assigning the current pop-up also
 * drives the game's pause, so the game stays paused from the first pop-up until the queue drains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPopUpManager : Singleton<UIPopUpManager>
{
	[SerializeField] UIBasePopUp[] popUpList;

	List<UIPopUpMessage> messages = new List<UIPopUpMessage>();

	Dictionary<PopUpType, UIBasePopUp> popUps = new Dictionary<PopUpType, UIBasePopUp>();
	
    private UIBasePopUp _currentPopUp=null;
    /// <summary>
    /// The setter moves the close subscription from the old pop-up to the new one, so only the
    /// visible pop-up can advance the queue. A non-null value requests a pause and null releases
    /// it.
    /// </summary>
    private UIBasePopUp CurrentPopUp
    {
        get { return _currentPopUp; }
        set 
        {
            if (_currentPopUp != null)
                _currentPopUp.ActionClose -= CloseLastMessage;
            _currentPopUp = value;
            if (_currentPopUp != null)
            {
                _currentPopUp.ActionClose += CloseLastMessage;
                GameController.TryPause(true);
            }
            else
            {
                GameController.TryPause(false);
            }
        }
    }
       

    /// <summary>
    /// If no manager instance exists, the message is silently dropped.
    /// </summary>
    public static void AddMessage(UIPopUpMessage message)
    {
        if (Singleton<UIPopUpManager>.Instance != null)
        {
            Singleton<UIPopUpManager>.Instance.AddNewMessage(message);
        }
    }

	#region private

    private void Awake()
    {
        popUps.Clear();
        // Dictionary.Add throws on a duplicate Type, so each pop-up type may appear only once in
        // popUpList.
        foreach (UIBasePopUp popUp in popUpList)
        {
            popUps.Add(popUp.Type, popUp);
        }
    }

    private void AddNewMessage(UIPopUpMessage message)
    {        
        messages.Add(message);

        // During the one-second close delay the current pop-up is still set, so new messages only
        // join the queue then.
        if (CurrentPopUp == null)
        {
            ShowFirstMessage();
        }
    }

    private void CloseLastMessage()
    {
        StartCoroutine(CloseCoroutine());        
    }

    private IEnumerator CloseCoroutine()
    {
        // The delay uses realtimeSinceStartup rather than scaled time, which keeps it counting in
        // real seconds regardless of the time scale.
        var pauseEndTime = Time.realtimeSinceStartup + 1f;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
        ShowFirstMessage();
    }

    private void ShowFirstMessage()
    {
        if (messages != null && messages.Count > 0)
        {
            // The indexer throws if no registered pop-up has this message's type. The message is
            // removed only after Show is called, so the list holds it until then.
            CurrentPopUp = popUps[messages[0].PopUpType];
            CurrentPopUp.Show(messages[0].InputObj);
            messages.RemoveAt(0);
        }
        else
        {
            CurrentPopUp = null;
        }
    }

    #endregion

    #region test

    [ContextMenu("Test")]
    private void Test()
    {
        PopUpType type = PopUpType.NewPackOpenned;

        var intput = new Dictionary<string, object>();
        intput.Add("text", "FirstPack");
        AddMessage(new UIPopUpMessage(type, intput));

        type = PopUpType.NewPackOpenned;

        intput = new Dictionary<string, object>();
        intput.Add("text", "SecondPack");
        AddMessage(new UIPopUpMessage(type, intput));

        type = PopUpType.NewPackOpenned;

        intput = new Dictionary<string, object>();
        intput.Add("text", "ThirdPack");
        AddMessage(new UIPopUpMessage(type, intput));
    }

    #endregion test
}
