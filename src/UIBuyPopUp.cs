/*
 * Purchase popup that shows the icon, text and price for a pack id passed to Show. Its buy button
 * closes the popup, which runs ActionClose, and then starts a market purchase for that id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MySoomlaStore;

public class UIBuyPopUp : UIBasePopUp
{
    [SerializeField]
    private Sprite[] icons;

    [SerializeField]
    private string[] texts;

    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text price;

    [SerializeField]
    private Text text;

    [SerializeField]
    private Button buyButton;

    private System.Action action;

    private int _currId = -1;

    protected override void OnEnable()
    {
        base.OnEnable();
        if (buyButton != null)
        {
            buyButton.onClick.AddListener(CloseAndBuy);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (buyButton != null)
        {
            buyButton.onClick.RemoveListener(CloseAndBuy);
        }
    }

    private void CloseAndBuy()
    {
        Close();
        BuyPack();
    }

    private void BuyPack()
    {
        // Uses whatever id the last Show set; before any Show, this is -1.
        MySoomlaStore.MyStore.BuyPackWithMarket(CurrId);
    }

    private int CurrId
    {
        get
        {
            return _currId;
        }
        set
        {
            // Only a change of id does work. When the old id is negative, the icon and text are
            // cleared first. A non-negative id then loads icons[id] and texts[id], so it must be a
            // valid index into both arrays.
            if (_currId == value) { return; }

            if (_currId < 0)
            {
                if (icon != null)
                {
                    icon.sprite = null;
                }
                if (texts != null)
                {
                    text.text = string.Empty;
                }
            }

            _currId = value;

            if (_currId >= 0)
            {
                if (icon != null)
                {
                    icon.sprite = icons[_currId];
                }
                if (texts != null)
                {
                    text.text = texts[_currId];
                }
            }
        }
    }

    public override void Show(Dictionary<string, object> input)
    {
        base.Show(input);

        if (input.ContainsKey("id"))
        {
            // The value must be a boxed int, or the cast throws.
            CurrId = (int)input["id"];
        }

        // With id 0, or with no id given, the price label keeps its previous text.
        if (CurrId > 0 && input.ContainsKey( "price") && price != null)
        {
            price.text = (string) input["price"];
        }
    }
}
