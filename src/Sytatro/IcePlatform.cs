/*
 * Shows a platform as frozen or normal by activating one of its child transforms named
 * FreezedState and NormalState and deactivating the other. The starting look comes from the
 * serialized state in Awake. IsFrozen reports whether the frozen child is active. Toggles can
 * register themselves in a list that is created on first use.
 */
using Sytatro;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Sytatro
{
    // замерзающая платформа
    public class IcePlatform : XBehaviour {

        [SerializeField] private States _state;
        private List<IcePlatformToggle> _toggles;
        void  Awake()
        {
            // The child lookups run here, so Freeze, UnFreeze and IsFrozen depend on Awake having
            // found both children. If either child is missing, the serialized state is not
            // applied.
            SetConditionByState();
        }

        public void AttachToggle(IcePlatformToggle icePlatformToggle)
        {
            if (_toggles == null)
            {
                _toggles = new List<IcePlatformToggle>();
            }
            _toggles.Add(icePlatformToggle);
        }

        public bool IsFrozen
        {
            get { return _freezedStateObj.gameObject.activeSelf; }
        }

        public void Freeze()
        {
            _normalStateObj.gameObject.SetActive(false);
            _freezedStateObj.gameObject.SetActive(true);
        }

        public void UnFreeze()
        {
            _normalStateObj.gameObject.SetActive(true);
            _freezedStateObj.gameObject.SetActive(false);
        }

        private void SetConditionByState()
        {
            // The lookup matches children by exact name.
            _normalStateObj = this.transform.FindChild("NormalState");
            _freezedStateObj = this.transform.FindChild("FreezedState");
            if (_normalStateObj != null && _freezedStateObj != null)
            {
                switch (_state)
                {
                       case States.Frozen:
                        Freeze();
                        break;
                    case States.NotFrozen:
                        UnFreeze();
                        break;
                        
                }
            }
        }

        private enum States {NotFrozen, Frozen }
        private Transform _normalStateObj = null;
        private Transform _freezedStateObj = null;
    }
}
