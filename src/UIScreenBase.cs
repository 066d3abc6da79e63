/*
 * Supplies empty virtual OnEnable and OnDisable hooks for screens to override.
 */
using UnityEngine;

public class UIScreenBase : MonoBehaviour
{

    protected virtual void OnEnable ()
    {

    }

    protected virtual void OnDisable ()
    {

    }

}
