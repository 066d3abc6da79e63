/*
 * Shows one level condition as "name : current / target", refreshed from LevelStatistic. Show
 * stores the condition and its description, and a null condition destroys the element instead.
 * While enabled, it listens to LevelStatistic.Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICondition : MonoBehaviour {
    [SerializeField]
    Text text;
    ConditionInfo info;
    ConditionDescription description;

    string formatString {
        get {
            return "{0} : {1} / {2}";
        }
    }
    public void Show(ConditionInfo info) {
        if (info == null) {
            Destroy(gameObject);
            return;
        }
        this.info = info;
        description = ConditionDescriptionList.Get(info.Type,info.Value);

        UpdateValue(info.Type, LevelStatistic.Get(info.Type));

        UpdateStatic(description);
           
        
    }

    void OnEnable() {
        
        LevelStatistic.Update += UpdateValue;
        // Redraws from current statistics on re-enable, because updates that arrived while
        // disabled were not received.
        if (info != null) UpdateValue(info.Type, LevelStatistic.Get(info.Type));

    }
    void OnDisable() {
        LevelStatistic.Update -= UpdateValue;
    }

    void UpdateStatic(ConditionDescription description) {
        if (description == null) return;
        

    }
    void UpdateValue(object obj,int value) {

        // obj is the condition type sent with the update, so updates for other types are ignored;
        // before Show runs, info is null and nothing is drawn.
        if (info != null && obj.Equals(info.Type) && text != null ) {
            text.text = string.Format(formatString, description.Name, value, info.Value);
        }
            
    }

	
	
}
