using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// Attaches itself to an IcePlatform and thaws it if it shows frozen, else freezes it, each time the player enters it.
    /// </summary>
    public class IcePlatformToggle : XBehaviour
    {
        [SerializeField]
        private IcePlatform _platform;

        void Start()
        {
            if (_platform != null)
            {
                _platform.AttachToggle(this);
            }
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (_platform != null && other.gameObject.tag.Equals("Player"))
            {
                if (_platform.IsFrozen)
                {
                    _platform.UnFreeze();
                }
                else
                {
                    _platform.Freeze();
                }
            }
        }
    }
}
