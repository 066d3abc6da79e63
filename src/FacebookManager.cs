// Plain stand-in for the Facebook sign-in service, which does not exist here: a login is reported at once and no
// user data arrives.
using System;
using UnityEngine;

public class FacebookManagerBase
{
    public static void CallFBInit()
    {
        Debug.Log("FacebookManager.CallFBInit()");
    }
}

public class FacebookManager : FacebookManagerBase
{
    public static FBState State { get; private set; }
    public static FBUser User { get; private set; }

    public static event Action<FBState> FBStateAction;
    public static event Action<FBUser> FBUserAction;

    public static void Login()
    {
        Debug.Log("FacebookManager.Login()");
        State = FBState.Login;
        if (FBStateAction != null) FBStateAction(State);
    }
}

/// <summary>
/// The signed-in user's profile; unknown fields stay null.
/// </summary>
public class FBUser
{
    public string Name;
    public string FirstName;
    public DateTime? Birth_day;
    public int? Age_Range_Min;
    public int? Age_Range_Max;
    public bool? Gender;
    public int? Friends_count;
}
