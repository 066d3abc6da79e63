/*
 * Keeps the first instance alive across scene loads and activates its children at once, except
 * obj, which is activated after time seconds. Any later duplicate destroys itself immediately.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{

    [SerializeField]
    GameObject obj;
    [SerializeField]
    float time;

    static DontDestroyOnLoad i;


    void Awake()
    {

        //присваиваем 
        if (i == null)
        {
            i = this;

            DontDestroyOnLoad(gameObject);

            foreach (Transform item in gameObject.transform)
            {
                if (item.gameObject != obj) item.gameObject.SetActive(true);
            }
            // The call is invoked by name; obj stays as it was until then.
            Invoke("EnableObj", time);
        }
        else
            if (i != this) DestroyImmediate(gameObject);
    }


    void EnableObj()
    {
        if (obj != null) obj.SetActive(true);
    }
}
