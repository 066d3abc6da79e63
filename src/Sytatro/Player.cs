using System;
using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// The ball, aimed by its PlayerInput: Targeting from press to release, a launch along the drag
    /// (Fly), back to Basic once it has rested. Stickers and lifts hold it, portals move it, and a
    /// trigger tagged "Finish" wins the level.
    /// </summary>
    [RequireComponent(typeof(Rigidbody2D))]
    public class Player : PlayerBase
    {
        [SerializeField]
        private PlayerInput _input;

        [SerializeField]
        private TrajectoryRender _trajectory;

        private static readonly CustomSettings defaultSettings = new CustomSettings();

        private Lift _lift;
        private LiftPlatform _liftPlatform;
        private Portal _portal;
        private Vector2 _portalVelocity;
        private Vector3 _scale;
        private float _restTime;

        public static Player Instance { get; private set; }

        /// <summary>
        /// The same event as PlayerController.StateAction.
        /// </summary>
        public static event Action<States, States> StateAction
        {
            add { PlayerController.StateAction += value; }
            remove { PlayerController.StateAction -= value; }
        }

        public Rigidbody2D Body { get; private set; }

        public Sticker CurrentSticker { get; private set; }

        public bool IsSticked
        {
            get { return CurrentSticker != null; }
        }

        private static CustomSettings Settings
        {
            get { return CustomSettings.setting.UseCustomSetting ? CustomSettings.setting : defaultSettings; }
        }

        void Awake()
        {
            Instance = this;
            Body = GetComponent<Rigidbody2D>();
            Body.mass = SettingInfo.i.ballMass;
        }

        void Start()
        {
            // As a scene gives them: set on this object, or the one in the scene.
            if (_input == null)
            {
                _input = FindObjectOfType<PlayerInput>();
            }
            if (_trajectory == null)
            {
                _trajectory = FindObjectOfType<TrajectoryRender>();
            }
            if (_input != null)
            {
                _input.StartTargetingAction += StartTargetingHandler;
                _input.TargetingAction += TargetingHandler;
                _input.FinishTargetingAction += FinishTargetingHandler;
            }
        }

        /// <summary>
        /// The level's effect sounds: each mechanic's clip from SoundInfo, and the clips level objects send.
        /// </summary>
        void OnEnable()
        {
            MechanicBase.MechanicAction += MechanicHandler;
            LevelObjectBase.PlaySound += UISounds.Play;
        }

        void OnDisable()
        {
            MechanicBase.MechanicAction -= MechanicHandler;
            LevelObjectBase.PlaySound -= UISounds.Play;
        }

        void MechanicHandler(MechanicType type)
        {
            UISounds.Play(SoundInfo.Get(type));
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
            if (_input != null)
            {
                _input.StartTargetingAction -= StartTargetingHandler;
                _input.TargetingAction -= TargetingHandler;
                _input.FinishTargetingAction -= FinishTargetingHandler;
            }
        }

        void StartTargetingHandler()
        {
            State = States.Targeting;
        }

        void TargetingHandler(float percent, Vector3 direction)
        {
            if (_trajectory != null)
            {
                if (percent > 0)
                {
                    // The render applies a force for one fixed step: the impulse spread over it.
                    _trajectory.UpdatePoints(Body, GetImpulse(percent, direction) / Time.fixedDeltaTime);
                }
                else
                {
                    _trajectory.Hide();
                }
            }
        }

        /// <summary>
        /// A release with power launches; one in the dead zone (or a cancelled aim) does not.
        /// </summary>
        void FinishTargetingHandler(float percent, Vector3 direction)
        {
            if (State != States.Targeting)
            {
                return;
            }
            if (percent > 0)
            {
                Launch(GetImpulse(percent, direction));
            }
            else
            {
                State = States.Basic;
            }
        }

        Vector2 GetImpulse(float percent, Vector3 direction)
        {
            float speed = CustomSettings.setting.UseCustomSetting
                ? Mathf.Min(percent, CustomSettings.setting.maxTargetingPercent) * CustomSettings.setting.maxJumpPower
                : percent * SettingInfo.i.maxBallSpeed;
            direction.z = 0;
            return (Vector2)direction.normalized * speed * Body.mass;
        }

        void Launch(Vector2 impulse)
        {
            Release();
            Body.AddForce(impulse, ForceMode2D.Impulse);
            LevelStatistic.Add(ConditionType.jump);
            _restTime = 0;
            State = States.Fly;
        }

        /// <summary>
        /// Lets go of the sticker and the lift (or lift platform) holding the ball.
        /// </summary>
        void Release()
        {
            ResetSticker(false);
            if (_lift != null)
            {
                _lift.Detach();
                _lift = null;
            }
            if (_liftPlatform != null)
            {
                // Its Detach is private: reached as Unity reaches it, by message.
                _liftPlatform.SendMessage("Detach");
                _liftPlatform = null;
            }
        }

        /// <summary>
        /// Unsticks the ball; fall makes a resting ball fly on from here.
        /// </summary>
        public void ResetSticker(bool fall)
        {
            if (CurrentSticker == null)
            {
                return;
            }
            CurrentSticker = null;
            Body.isKinematic = false;
            if (fall && State == States.Basic)
            {
                _restTime = 0;
                State = States.Fly;
            }
        }

        public void AttachToLift(Lift lift)
        {
            if (_lift != null && _lift != lift)
            {
                _lift.Detach();
            }
            _lift = lift;
        }

        /// <summary>
        /// Starts the teleport: PortalEnter (shrink), PortalHide (moved to the exit), PortalExit
        /// (grow), then flying on with the velocity it came in with.
        /// </summary>
        public void UsePortal(Portal portal)
        {
            if (_portal != null || State == States.Winner)
            {
                return;
            }
            Release();
            _portal = portal;
            _portalVelocity = Body.velocity;
            _scale = CachedTransform.localScale;
            portal.EnterPosition = CachedTransform.position;
            Body.velocity = Vector2.zero;
            Body.isKinematic = true;
            StartPortalPhase(States.PortalEnter);
        }

        void StartPortalPhase(States phase)
        {
            _portal.StartAction();
            State = phase;
        }

        void Update()
        {
            if (_portal == null)
            {
                return;
            }
            float percent = _portal.GetActionPercent(State);
            switch (State)
            {
                case States.PortalEnter:
                    CachedTransform.localScale = _scale * (1 - percent);
                    if (percent >= 1)
                    {
                        Vector3 position = _portal.TeleportPosition;
                        position.z = CachedTransform.position.z;
                        CachedTransform.position = position;
                        StartPortalPhase(States.PortalHide);
                    }
                    break;
                case States.PortalHide:
                    if (percent >= 1)
                    {
                        StartPortalPhase(States.PortalExit);
                    }
                    break;
                case States.PortalExit:
                    CachedTransform.localScale = _scale * percent;
                    if (percent >= 1)
                    {
                        _portal = null;
                        Body.isKinematic = false;
                        Body.velocity = _portalVelocity;
                        _restTime = 0;
                        State = States.Fly;
                    }
                    break;
            }
        }

        /// <summary>
        /// A flying ball comes to rest after staying slow for StayTimeToStatic; a held (kinematic)
        /// one, e.g. in a cannon, does not.
        /// </summary>
        void FixedUpdate()
        {
            if (State != States.Fly || Body.isKinematic)
            {
                return;
            }
            CustomSettings settings = Settings;
            _restTime = Body.velocity.sqrMagnitude <= settings.maxPlayerSpeedForTargetSqrt ? _restTime + Time.fixedDeltaTime : 0;
            if (_restTime >= settings.StayTimeToStatic)
            {
                State = States.Basic;
            }
        }

        /// <summary>
        /// A LiftPlatform touched is let go on the next launch. Touching a Sticker sticks the ball
        /// (it crawls down at the sticker's speed) and lets it aim again.
        /// </summary>
        void OnCollisionEnter2D(Collision2D collision)
        {
            LiftPlatform platform = collision.gameObject.GetComponent<LiftPlatform>();
            if (platform != null)
            {
                _liftPlatform = platform;
            }
            Sticker sticker = collision.gameObject.GetComponent<Sticker>();
            if (sticker != null && _portal == null && State != States.Winner)
            {
                CurrentSticker = sticker;
                Body.isKinematic = true;
                Body.velocity = Vector2.down * sticker.CrawlSpeed;
                if (State == States.Fly)
                {
                    State = States.Basic;
                }
            }
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.tag.Equals("Finish") && State != States.Winner && _portal == null)
            {
                State = States.Winner;
                Invoke("SendWin", Settings.timeToSendWinAction);
            }
        }

        void SendWin()
        {
            PlayerController.SendWin();
            GameController.WinLevel();
        }
    }
}
