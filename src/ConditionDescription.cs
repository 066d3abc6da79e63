/*
 * Inspector-set data for one level condition, exposed through read-only properties.
 * Description(value) builds the condition's player-facing text. It picks a localized format by
 * _type and uses the plural key when value is above 1, otherwise the singular one. When no usable
 * localized text results, it falls back to the serialized singular or plural strings.
 */
using System;
using UnityEngine;
[Serializable]
public class ConditionDescription
{
    [SerializeField] string _name;
    /// <summary>
    /// Only read by the star case of Description, where it picks which star text is used.
    /// </summary>
    [SerializeField] int count;
    [SerializeField] bool useCount;
    [SerializeField] ConditionType _type;
    [SerializeField] Sprite _sprite;
    [SerializeField] GameObject _prefab;
    [SerializeField] string _text;
    [SerializeField] string _descriptionSingular;
    [SerializeField] string _descriptionPlural;
    [SerializeField] Vector2 anchorMax;
    [SerializeField] Vector2 anchorMin;
    [SerializeField] Color color;

    public string Name
    {
        get
        {
            return _name;
        }
    }

    public int Count
    {
        get
        {
            return count;
        }
    }

    public bool UseCount
    {
        get
        {
            return useCount;
        }
    }

    public ConditionType Type
    {
        get
        {
            return _type;
        }
    }

    public Sprite Sprite
    {
        get
        {
            return _sprite;
        }
    }

    public GameObject Prefab
    {
        get
        {
            return _prefab;
        }
    }

    public string Text
    {
        get
        {
            return _text;
        }
    }

    /// <summary>
    /// Only value &gt; 1 counts as plural, so 0 and 1 both use the singular text.
    /// </summary>
    public string Description(int value)
    {
        try
        {
            string commonDesc = string.Empty;
            switch (_type)
            {
                case ConditionType.time:
                    // For value 5 the plural WinInSecondsOrLessP text is used, with 5 filling its
                    // {0} placeholder.
                    commonDesc = string.Format(value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.WinInSecondsOrLessP) : LocaleManager.GetText(LocaleManager.UI_TEXT.WinInSecondsOrLessS), value);
                    break;
                case ConditionType.jump:
                    commonDesc = string.Format(value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.MakeJumpOrLessP) : LocaleManager.GetText(LocaleManager.UI_TEXT.MakeJumpOrLessS), value);
                    break;
                case ConditionType.star:
                    // The star text is chosen by the serialized count field (0 to 3), not by
                    // value. Any other count leaves commonDesc empty, which leads to the
                    // serialized fallback.
                    if (count == 3)
                        commonDesc = string.Format(value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.CollectStarsThreeP) : LocaleManager.GetText(LocaleManager.UI_TEXT.CollectStarsThreeS), value);
                    if (count == 2)
                        commonDesc = string.Format(value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.CollectStarsTwoP) : LocaleManager.GetText(LocaleManager.UI_TEXT.CollectStarsTwoS), value);
                    if (count == 1)
                        commonDesc = string.Format(value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.CollectStarsOneP) : LocaleManager.GetText(LocaleManager.UI_TEXT.CollectStarsOneS), value);
                    if (count == 0)
                        commonDesc = string.Format(value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.CollectStarsNoP) : LocaleManager.GetText(LocaleManager.UI_TEXT.CollectStarsNoS), value);
                    break;
                case ConditionType.trump:
                    commonDesc = string.Format(value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.MakeTrampJumpsOrLessP) : LocaleManager.GetText(LocaleManager.UI_TEXT.MakeTrampJumpsOrLessS), value);
                    break;
                case ConditionType.punchbag:
                    // Unlike most cases, the punching bag, flag, flame and glove texts are not
                    // formatted, so value only chooses singular or plural.
                    commonDesc = value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.DontTouchPunchingbagsP) : LocaleManager.GetText(LocaleManager.UI_TEXT.DontTouchPunchingbagsS);
                    break;
                case ConditionType.flag:
                    commonDesc = value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.DontTouchFlagsP) : LocaleManager.GetText(LocaleManager.UI_TEXT.DontTouchFlagsS);
                    break;
                case ConditionType.banana:
                    commonDesc = string.Format(value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.SmashLessBananasP) : LocaleManager.GetText(LocaleManager.UI_TEXT.SmashLessBananasS), value);
                    break;
                case ConditionType.bubble:
                    commonDesc = string.Format(value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.BurstBublesLessP) : LocaleManager.GetText(LocaleManager.UI_TEXT.BurstBublesLessS), value);
                    break;
                case ConditionType.brick:
                    commonDesc = string.Format(value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.DestroyLessBricksP) : LocaleManager.GetText(LocaleManager.UI_TEXT.DestroyLessBricksS), value);
                    break;
                case ConditionType.flame:
                    commonDesc = value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.DontTouchFlameP) : LocaleManager.GetText(LocaleManager.UI_TEXT.DontTouchFlameS);
                    break;
                case ConditionType.glove:
                    commonDesc = value > 1 ? LocaleManager.GetText(LocaleManager.UI_TEXT.DontTouchGlovesP) : LocaleManager.GetText(LocaleManager.UI_TEXT.DontTouchGlovesS);
                    break;
                // Types without a case of their own get empty text, which sends them to the
                // serialized fallback below.
                default:
                    commonDesc = string.Empty;
                    break;
            }
            // Texts shorter than three characters, including empty ones, are treated as missing.
            // The serialized singular or plural string is then formatted with value.
            if (commonDesc.Length < 3)
            {
                return string.Format(value > 1 ? _descriptionPlural : _descriptionSingular, value);
            }
            return commonDesc;
        }
        catch (Exception)
        {
            return value > 1 ? _descriptionPlural : _descriptionSingular;
        }
    }

    public Vector2 AnchorMax
    {
        get
        {
            return anchorMax;
        }
    }

    public Vector2 AnchorMin
    {
        get
        {
            return anchorMin;
        }
    }

    public Color Color
    {
        get
        {
            return color;
        }
    }
}
