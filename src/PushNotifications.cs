/*
 * Serialized next-day push settings with an hour of 18 by default. The shown code only stores
 * them.
 */
using UnityEngine;

public class PushNotifications : MonoBehaviour
{
    [SerializeField]
    PushNextDay pushNextDay;
}

[System.Serializable]
public class PushNextDay : PushBase
{

    [SerializeField]
    int hour = 18;

}

[System.Serializable]
public class PushBase
{

}
