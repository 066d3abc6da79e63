using UnityEngine;

namespace MySoomlaStore
{
    /// <summary>
    /// Icon and shown name of each kind of item sold; there is no icon art yet.
    /// </summary>
    public static class MarketItemList
    {
        public class Info
        {
            public Sprite Icon { get; private set; }
            public string Name { get; private set; }

            public Info(string name)
            {
                Name = name;
            }
        }

        public static Info Item(ItemType type)
        {
            switch (type)
            {
                case ItemType.FirstPack: return new Info(LocaleManager.GetPackName(2));
                case ItemType.SecondPack: return new Info(LocaleManager.GetPackName(3));
                case ItemType.ThirdPack: return new Info(LocaleManager.GetPackName(4));
                default: return new Info(LocaleManager.GetText(LocaleManager.UI_TEXT.Hints));
            }
        }
    }
}
