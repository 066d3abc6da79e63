/*
 * Shows a virtual good's description, IDs, name and purchase type in optional Text fields,
 * refreshed each time Good is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

namespace MySoomlaStore
{
    class UISoomlaVGood : MonoBehaviour
    {
        [SerializeField]
        Text _currencyAmount;
        [SerializeField]
        Text _currencyItemId;
        [SerializeField]
        Text _description;
        [SerializeField]
        Text _id;
        [SerializeField]
        Text _itemId;
        [SerializeField]
        Text _name;
        [SerializeField]
        Text _purchaseType;
        VirtualGood _good;

        internal VirtualGood Good
        {
            get { return _good; }
            set { _good = value; UpdateUI(value); }
        }


        /// <summary>
        /// Each label is optional and skipped when null; value itself must be non-null, since its
        /// members are read.
        /// </summary>
        void UpdateUI(VirtualGood value)
        {
            if(_description != null) _description.text = value.Description.ToString();
            if(_id != null) _id.text = value.ID.ToString();
            if(_itemId != null) _itemId.text = value.ItemId.ToString();
            if(_name != null) _name.text = value.Name.ToString();
            if(_purchaseType != null) _purchaseType.text = value.PurchaseType.ToString();


        }


    }
}
