using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// Attaches itself to an IcePlatform and freezes or thaws it each time the player enters it.
    /// </summary>
    public class IcePlatformToggle : XBehaviour
    {
        [SerializeField]
        private IcePlatform _platform;

        private bool _frozen;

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
                _frozen = !_frozen;
                if (_frozen)
                {
                    _platform.Freeze();
                }
                else
                {
                    _platform.UnFreeze();
                }
            }
        }
    }
}
