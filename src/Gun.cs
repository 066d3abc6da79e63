using System.Collections;
using System.Diagnostics;
using System.Linq.Expressions;
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Cannon that holds the player at linkPoint, swings between the angle limits and launches the held
/// body along its barrel.
/// </summary>
public class Gun : ToggledObjectBase
{
    public enum Modes {ByHand = 0, Automatic = 1, AutomaticWaitPlayer =2  };
    
    [HeaderAttribute("Gun")]
    // скорость вылета персонажа из пушки
    [SerializeField]
    private float _impulse = 10;
    // минимальный угол поворота
    [SerializeField]
    private float _minAngle = -45;
    // максимальный угол поворота
    [SerializeField]
    private float _maxAngle = 45;
    // скорость поворота
    [SerializeField]
    private float _angleIncrement = 40;
    // максимальное время, которое можно находиться в пушке
    [SerializeField]
    private float _maxFireTime = 3;

    [SerializeField]
    private Modes _mode;

    [SerializeField]
    private GameObject linkPoint;

    [SerializeField] private GameObject movePoint;

    private float _angleIncrementSign = 1;
    private Rigidbody2D playerRigidbody;

    private bool once;

    private bool canCharge = true;



    void Awake()
    {
        if (movePoint != null)
        {
            movePoint.SetActive(false);
        }

        GameController.ActionLevelIsHinted += HandleActionLevelIsHinted;
    }

   
        

    void FixedUpdate ()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Automatic swings all the time; AutomaticWaitPlayer swings only while a body is held;
        // ByHand never swings here.
        if (_mode == Modes.Automatic || (_mode == Modes.AutomaticWaitPlayer && playerRigidbody != null))
        {
            IncrementAngle();
        }

        // The held body is moved back to linkPoint every frame, so it follows the barrel while it
        // swings.
        if (playerRigidbody != null)
        {
            UpdatePlayerPosition();
        }
    }

    // перемещает персонажа в пушку, делает его неинтерактивным
    public void Charge(Rigidbody2D body)
    {
        // запоминаем тело, пока только одно
        playerRigidbody = body;

        if (_mode == Modes.ByHand)
        {
            movePoint.SetActive(true);
        }
        
        // перемещаем персонажа
        body.isKinematic = true;
        // The body is kinematic from here until Fire, so only MovePosition places it and gravity
        // does not act on it.
        body.MovePosition(linkPoint.transform.position);

        SendAction(MechanicType.Cannon);

        //  через некоторое время вылетаем
        if (_maxFireTime > 0)
        {
            CancelInvoke("Fire");
            Invoke("Fire", _maxFireTime);
        }


        // Turning the component off and on again runs OnDisable and then OnEnable, which
        // unsubscribes and resubscribes HandleState.
        this.enabled = false;
        this.enabled = true;
        SwitchOn();

        isOn = true;
    }

    // стреляем брошенным телом
    public void Fire()
    {
        // Fire can be reached from the timer, the button and OnDestroy; clearing playerRigidbody
        // first makes every call after the first do nothing.
        if (playerRigidbody != null)
        {
            // может быть выстрелили уже
            // запоминаем тело
            Rigidbody2D body = playerRigidbody;
            playerRigidbody = null;
            SwitchOff(); // анимация выстрела
            isOn = false;

            // находим вектор направления выстрела
            Vector2 impulse = (linkPoint.transform.position - CachedTransform.position).normalized;
            
            impulse *= _impulse;

            // The body has to be dynamic again before the impulse, or AddForce has no effect on
            // it.
            body.isKinematic = false;

            Debug.Log("Add velocity " + impulse);
            // приложим усилие
            body.AddForce(impulse, ForceMode2D.Impulse);

            SendAction(MechanicType.CannonPush);


            if (movePoint != null)
            {
                movePoint.SetActive(false);
            }
        }
    }

    // перемещает тело персонажа в точку быстрого перемещения
    private void UpdatePlayerPosition()
    {
        playerRigidbody.MovePosition(linkPoint.transform.position);
    }


    // выстрелим принудительно, если в пушке не были долго
    private IEnumerator FireCoroutine()
    {
        yield return new WaitForSeconds(_maxFireTime);
        Fire();
    }


    // увеличим угол поворота в зависимости от текущего - от минимального до максимального
    private void IncrementAngle()
    {
      
        // угол
        float currentAngle = CachedTransform.eulerAngles.z;
        // eulerAngles.z lies in 0..360; moving it to -180..180 lets it be compared with negative
        // limits such as -45.
        if (currentAngle > 180)
        {
            currentAngle -= 360;
        }
        float oldAngle = currentAngle;
        // change rotation 
        currentAngle += _angleIncrementSign*_angleIncrement*Time.deltaTime;

        // check rotation angle in the range
        if (currentAngle > _maxAngle && oldAngle < currentAngle)
        {
            // current angle is greater than max, change the increment sign
            _angleIncrementSign = -1;
            currentAngle = _maxAngle;

        }

        if (currentAngle < _minAngle && oldAngle > currentAngle)
        {
            _angleIncrementSign = 1;
            currentAngle = _minAngle;
        }

        // The rotation is written about Z only, so any X or Y tilt on the transform is lost.
        CachedTransform.rotation = Quaternion.AngleAxis(currentAngle, Vector3.forward);
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        // once is kept until the player leaves the trigger, so a body that was just fired cannot
        // be caught again while it is still inside.
        if (canCharge && other.gameObject.tag.Equals("Player") && !once)
        {
            Charge(other.gameObject.rigidbody2D);
            once = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        
        if(  other.gameObject.tag.Equals("Player") && once)
        {
            once = false;
        }
    }

    protected  override  void OnEnable()
    {        
        base.OnEnable();
        PlayerController.StateAction += HandleState;
    }

    private void HandleState(PlayerState arg1, PlayerState arg2)
    {
        // Only the state being entered matters: in BubbleFly the player cannot be caught.
        if (arg2 == PlayerState.BubbleFly)
        {
            canCharge = false;
        }
        else
        {
            canCharge = true;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        PlayerController.StateAction -= HandleState;

    }

    void HandleActionLevelIsHinted(bool value)
    {
    }

    void OnDestroy()
    {
        GameController.ActionLevelIsHinted -= HandleActionLevelIsHinted;
        // A body still held when the gun is destroyed is launched, so it does not stay kinematic.
        Fire();
    }

    public void SetMode(Modes mode)
    {
        _mode = mode;
    }
}
