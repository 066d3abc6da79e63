/*
 * Tests the level mechanics one by one, each inside its own GameRun.Launch. Make builds a
 * component on a fresh object with a box collider. Hit and Enter hand it the engine's collision
 * and trigger messages directly, so no physics step runs. Most tests start from the ball that
 * PlayerTests.Level gives, send it into a mechanic, and advance Host time to check positions,
 * velocities, states and the MechanicAction events. Delays are checked between two Host.Seconds
 * calls, one shorter and one longer than the delay.
 */
using System.Collections.Generic;
using HintTable;
using Sytatro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static PlayerTests;
using static SceneBuilder;

public class MechanicsTests
{
    /// <summary>T on a new object with a box collider, fields set (name, value, ...), then a frame.</summary>
    static T Make<T>(float x, float y, params object[] fields) where T : Component
    {
        // The object starts inactive and is switched on only after the fields are set, so the
        // component's enable-time code already sees them.
        var go = Child(null, typeof(T).Name, false);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>();
        var c = go.AddComponent<T>();
        // The field list alternates name and value, for example "offSprite", sprite.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(c, (string)fields[i], fields[i + 1]);
        }
        go.SetActive(true);
        Host.Frame();
        return c;
    }

    static void Hit(Component target, Component other, string message = "OnCollisionEnter2D")
    {
        // A fixed contact at (1, 2) with an upward normal and zero relative velocity; the effect
        // test expects its sparks at this point.
        var contact = new ContactPoint2D(new Vector2(1, 2), new Vector2(0, 1));
        target.SendMessage(message, new Collision2D(other.gameObject, Vector2.zero, contact));
    }

    static void Enter(Component target, Component other)
    {
        target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
    }

    [Fact]
    public void CannonCatchesFiresAndSwings() => GameRun.Launch(() =>
    {
        var ball = Level();
        var gun = GameRun.Find<Gun>();
        var sent = new List<MechanicType>();
        MechanicBase.MechanicAction += sent.Add;
        Enter(gun, ball);
        Host.Frame();
        // The caught ball turns kinematic and is held at (4, 1).
        Assert.True(ball.Body.isKinematic);
        Assert.Equal(new Vector2(4, 1), ball.Body.position);
        var button = gun.GetComponentInChildren<GunButton>();
        // Releasing the mouse on the cannon's button fires: the ball moves again at (0, 10), the
        // button hides, and Cannon then CannonPush are reported.
        Host.MouseUp(button.gameObject, Vector3.zero);
        Assert.False(ball.Body.isKinematic || button.gameObject.activeSelf);
        Assert.Equal(new Vector2(0, 10), ball.Body.velocity);
        Assert.Equal(new[] { MechanicType.Cannon, MechanicType.CannonPush }, sent);
        gun.SetMode(Gun.Modes.Automatic);
        Host.Seconds(0.5f);
        // In automatic mode the cannon has swung to 20 degrees after 0.5 s.
        Assert.Equal(20, gun.transform.eulerAngles.z, 1);
        // With movePoint removed, the ball leaves and is caught again. It is still held 1 s later
        // and has been fired by itself 2.5 s after that.
        Set(gun, "movePoint", null);
        gun.SendMessage("OnTriggerExit2D", ball.GetComponent<Collider2D>());
        Host.Seconds(2f);
        Enter(gun, ball);
        Host.Seconds(1f);
        Assert.True(ball.Body.isKinematic);
        Host.Seconds(2.5f);
        Assert.False(ball.Body.isKinematic);
        Assert.Empty(Host.Exceptions);
    });

    [Fact]
    public void PlatformsAndBananasReactToThePlayer() => GameRun.Launch(() =>
    {
        var ball = Level();
        var sent = new List<MechanicType>();
        MechanicBase.MechanicAction += sent.Add;
        var bouncy = Make<BouncyPlatfrom>(0, 0);
        Hit(bouncy, ball);
        // A platform hit by itself reports nothing; only the ball's hits reach the list.
        Hit(bouncy, bouncy);
        Hit(Make<NoBouncyPlatform>(0, 0), ball);
        Assert.Equal(new[] { MechanicType.BouncyTouch, MechanicType.NoBouncyTouch }, sent);
        var banana = Make<BananaType1>(0, 0, "offSprite", new Sprite("off"));
        var hide = banana.gameObject.AddComponent<CollisionMechanic>();
        var show = banana.gameObject.AddComponent<CollisionMechanic>();
        // The show mechanic starts disabled, so the checks can tell the two mechanics apart.
        show.enabled = false;
        Set(banana, "hideMech", hide);
        Set(banana, "showMech", show);
        Hit(banana, ball);
        Assert.Equal("off", banana.GetComponent<SpriteRenderer>().sprite.name);
        var gone = Child(null, "Gone");
        var other = Make<BananaType2>(0, 0, "destroyObj", new Object[] { gone });
        Hit(banana, ball, "OnCollisionExit2D");
        Hit(other, ball, "OnCollisionExit2D");
        // Destroy takes effect after a frame. Then the first banana and its hide mechanic are
        // gone, the show mechanic is enabled, and the second banana is destroyed with the object
        // it lists.
        Host.Frame();
        Assert.True(show.enabled && hide == null && banana == null && other == null && gone == null);
    });

    [Fact]
    public void TogglesSwitchTheirObjects() => GameRun.Launch(() =>
    {
        var ball = Level();
        var target = Child(null, "Target").AddComponent<GameObjectToggledObject>();
        Fill(target);
        var enter = new UnityEvent();
        enter.AddListener(target.SwitchOn);
        // The toggle raises its OnTriggerEnter event when the ball enters, and that event's
        // SwitchOn turns on the target's gameObjectOn.
        var toggle = Make<ToggleBase>(0, 0, "obj", target, "OnTriggerEnter", enter);
        Enter(toggle, ball);
        Assert.True(Get<GameObject>(target, "gameObjectOn").activeSelf);

        var ice = Child(null, "Ice", false);
        var normal = Child(ice, "NormalState");
        Child(ice, "FreezedState");
        var platform = ice.AddComponent<IcePlatform>();
        // _state is an enum of the platform, so its type is taken from the current value and
        // "Frozen" is parsed into it.
        Set(platform, "_state", System.Enum.Parse(Get<object>(platform, "_state").GetType(), "Frozen"));
        var iceToggle = Make<IcePlatformToggle>(0, 0, "_platform", platform);
        ice.SetActive(true);
        // A platform activated in the frozen state hides its normal state, and each entry into the
        // toggle flips it.
        Assert.False(normal.activeSelf);
        Enter(iceToggle, ball);
        Assert.True(normal.activeSelf);
        Enter(iceToggle, ball);
        Assert.False(normal.activeSelf);
    });

    [Fact]
    public void LiftsCarryTheBallOnTopUntilItJumps() => GameRun.Launch(() =>
    {
        var ball = Level();
        var lift = Make<Lift>(0, -1);
        // Only the lift below the ball carries it. The lift above it and a lift hitting another
        // lift are ignored, so moving the lower lift by 2 moves the ball to (2, 0).
        Hit(Make<Lift>(0, 1), ball);
        Hit(lift, ball);
        Hit(Make<Lift>(5, -3), lift);
        lift.transform.position = new Vector3(2, -1, 0);
        Host.Frame();
        Assert.Equal(new Vector3(2, 0, 0), ball.transform.position);
        Aim(0, 3);
        var platform = Make<LiftPlatform>(2, -1);
        // Both sides get the collision message, the platform from the ball and the ball from the
        // platform, before the platform is moved by 1.
        Hit(platform, ball);
        Hit(ball, platform);
        platform.transform.position = new Vector3(3, -1, 0);
        Host.Seconds(0.6f);
        Assert.Equal(new Vector3(3, 0, 0), ball.transform.position);
        Aim(0, 3);
        Near(new Vector2(0, 4), ball.Body.velocity);
    });

    [Fact]
    public void StickersHoldTheBall() => GameRun.Launch(() =>
    {
        var ball = Level();
        var sticker = Make<Sticker>(0, 0, "_crawlSpeed", 0.5f);
        Aim(3, 0);
        Hit(ball, sticker);
        Assert.True(ball.IsSticked && ball.Body.isKinematic && ball.State == States.Basic);
        // The stuck ball is kinematic, in the Basic state, and crawls down at the sticker's 0.5.
        Assert.Equal(new Vector2(0, -0.5f), ball.Body.velocity);
        Hit(sticker, ball, "OnCollisionExit2D");
        Assert.True(!ball.IsSticked && !ball.Body.isKinematic && ball.State == States.Fly);

        // Entering a sticker area sets the velocity straight down at 1 one frame later.
        Enter(Make<StickerArea>(0, -1), ball);
        Host.Frame();
        Assert.Equal(new Vector2(0, -1), ball.Body.velocity);
    });

    [Fact]
    public void PortalMovesTheBallToItsExit() => GameRun.Launch(() =>
    {
        var ball = Level();
        ball.Body.velocity = new Vector2(1, 0);
        Hit(Make<Portal>(2, 0), ball);
        Host.Frames(3);
        // A few frames after the hit, the ball is entering the portal and shrinking.
        Assert.True(ball.State == States.PortalEnter && ball.transform.localScale.x < 1);
        Host.Seconds(0.4f);
        // After 0.4 s it comes out at (2, 0.5), flying again with the velocity (1, 0) it had
        // before.
        Assert.Equal(new Vector3(2, 0.5f, 0), ball.transform.position);
        Assert.Equal(States.Fly, ball.State);
        Assert.Equal(new Vector2(1, 0), ball.Body.velocity);
    });

    [Fact]
    public void ThornPushesAlongItsLineAndHides() => GameRun.Launch(() =>
    {
        var thorn = Child(null, "Thorn", false).AddComponent<Thorn>();
        Fill(thorn);
        Set(Get<Line>(thorn, "line"), "_finish", new Vector3(0, 2, 0));
        var spike = Get<GameObject>(thorn, "thorn");
        thorn.gameObject.SetActive(true);
        // The spike has risen along the line after 2.2 s; by 2.5 s it is hidden and its particles
        // play.
        Host.Seconds(2.2f);
        Assert.True(spike.transform.position.y > 0);
        Host.Seconds(0.3f);
        Assert.False(spike.activeSelf);
        Assert.True(Get<ParticleSystem>(thorn, "particles").isPlaying);
        Host.Seconds(2f);
        // Disabling and enabling again restarts the thorn, and 2.5 s later the spike is back at
        // height 0.
        thorn.enabled = false;
        thorn.enabled = true;
        Host.Seconds(2.5f);
        Assert.Equal(0, spike.transform.position.y, 3);
    });

    [Fact]
    public void MoverFollowsItsPathWithWaits() => GameRun.Launch(() =>
    {
        var body = Child(null, "Body").AddComponent<Rigidbody2D>();
        var end = new MoverCurvePoint(new Vector2(2, 0));
        Set(end, "_waitTime", 0.5f);
        var path = new List<MoverCurvePoint> { new MoverCurvePoint(), end };
        // Path points are offsets from the mover at (1, 1). The body is halfway to x = 3 at 0.48
        // s, holds at 3 during the 0.5 s wait, and is back at (1, 1) by 2.48 s.
        Make<Mover>(1, 1, "Body", body, "_curvePoints", path);
        Host.Seconds(0.48f);
        Assert.Equal(2, body.position.x, 2);
        Host.Seconds(0.7f);
        Assert.Equal(3, body.position.x, 2);
        Host.Seconds(1.3f);
        Near(new Vector2(1, 1), body.position);
    });

    [Fact]
    public void DragableSpriteFollowsThePointer() => GameRun.Launch(() =>
    {
        GameRun.NewInstall();
        var sprite = Make<DragableSprite>(0, 0);
        // The press at (1, 1) and the drag to (2, 3) differ by (1, 2), and the sprite moves by
        // that same amount from (0, 0).
        Host.MouseDown(sprite.gameObject, Camera.main.WorldToScreenPoint(new Vector3(1, 1, 0)));
        Host.MouseDrag(sprite.gameObject, Camera.main.WorldToScreenPoint(new Vector3(2, 3, 0)));
        Near(new Vector3(1, 2, 0), sprite.transform.position);
    });

    [Fact]
    public void CollisionsPlayEffectsAndSounds() => GameRun.Launch(() =>
    {
        var ball = Level();
        var prefab = Child(Child(null, "Prefabs", false), "Sparks").AddComponent<ParticleSystem>();
        var effect = Make<CollisionEffect>(0, 0, "prefab", prefab.gameObject);
        Hit(effect, ball);
        var sparks = effect.GetComponentInChildren<ParticleSystem>();
        Assert.True(sparks.isPlaying);
        // The sparks appear at the contact point (1, 2), one unit toward the camera at z = -1.
        Assert.Equal(new Vector3(1, 2, -1), sparks.transform.position);

        var level = Make<LevelObjectBase>(0, 0, "clips", new[] { new AudioClip("thud") });
        var played = new List<AudioClip>();
        LevelObjectBase.PlaySound += played.Add;
        Hit(level, effect);
        Hit(level, ball);
        // Only the ball's hit plays the clip; the hit by the effect object plays nothing.
        Assert.Equal("thud", Assert.Single(played).name);
    });

    [Fact]
    public void QuestionShowsSignsAndDisableQuestionClearsThem() => GameRun.Launch(() =>
    {
        var ball = Level();
        var prefab = Child(Child(null, "Prefabs", false), "Table");
        Fill(prefab.AddComponent<Table>());
        var list = new TableList();
        Set(list, "prefab", prefab);
        var sign = new TableProperty();
        Set(sign, "uniqueId", "q1");
        Set(sign, "textId", "4");
        Get<List<TableProperty>>(list, "elements").Add(sign);
        // The question's uniqueId matches the sign's, so entering it spawns a table showing text
        // "4".
        var question = Make<Question>(0, 0, "uniqueId", "q1", "list", list);
        Enter(question, ball);
        var table = Assert.Single(Object.FindObjectsOfType<Table>());
        Assert.Equal("Cannons catch the ball and fire it on.", Get<Text>(table, "text").text);
        // The list holds a null beside the question; after a frame the sign is gone.
        Enter(Make<DisableQuestion>(0, 0, "questionList", new[] { question, null }), ball);
        Host.Frame();
        Assert.Empty(Object.FindObjectsOfType<Table>());
    });

    [Fact]
    public void HidingToggleHidesAndShowsObjects() => GameRun.Launch(() =>
    {
        var pair = new HidingObjects.HidingObjectPair();
        var hidden = Child(null, "Hidden");
        Set(pair, "hiding", hidden);
        var sparks = Child(null, "Sparks").AddComponent<ParticleSystem>();
        Make<HidingObjects>(0, 0, "pairs", new[] { pair }, "particles", new[] { null, sparks });
        var toggle = Child(null, "Toggle").AddComponent<Toggle>();
        Make<UIHidingObjects>(0, 0, "toggle", toggle);
        // Switching the toggle on hides the object at once.
        toggle.isOn = true;
        Assert.False(hidden.activeSelf);
        toggle.isOn = false;
        Host.Seconds(2.9f);
        Assert.False(hidden.activeSelf);
        // Switching it off shows the object again only between 2.9 s and 3.1 s later, with the
        // sparks playing.
        Host.Seconds(0.2f);
        Assert.True(hidden.activeSelf && sparks.isPlaying);
    });
}
