/*
 * Confirmation popup whose restart button closes it, calls GameController.SetLevelUnhinted, and
 * then opens the menu, goes to the next level or reloads the level. The choice depends on the
 * close type passed to Show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRestartPopUp : UIBasePopUp
{
    [SerializeField]
    private Button restartButton;

    /// <summary>
    /// Kept between shows: a Show without "type" reuses the last value, or the enum's first member
    /// if none was ever given.
    /// </summary>
    private CloseLevelType closeType;
    public override void Show(Dictionary<string, object> input)
    {
        base.Show(input);

        if (input.ContainsKey("type"))
        {
            // The value must be a boxed int, which is then cast to the enum.
            closeType = (CloseLevelType)((int)input["type"]);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        restartButton.onClick.AddListener(Restart);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        restartButton.onClick.RemoveListener(Restart);
    }

    private void Restart()
    {
        Close();
        GameController.SetLevelUnhinted();
        switch (closeType)
        {
            case CloseLevelType.LevelMenu: GameController.OpenMenu(true); break;
            case CloseLevelType.NextLevel: GameController.NextLevel(true); break;
            case CloseLevelType.RestartLevel: GameController.ReloadLevel(true); break;
        }
    }
}
