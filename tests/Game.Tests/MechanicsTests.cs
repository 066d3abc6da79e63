using System;
using System.Collections.Generic;
using HintTable;
using Sytatro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

public class MechanicsTests
{
    /// <summary>The boot scene and the level scene; returns the ball.</summary>
    static Player Level()
    {
        GameRun.NewInstall();
        LevelScene.Build();
        Host.Frame();
        return GameRun.Find<Player>();
    }

    static T Make<T>(string name, Vector3 position = default) where T : Component
    {
        var go = Child(null, name, false);
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>();
        var c = go.AddComponent<T>();
        return c;
    }

    static void Hit(Component target, Component other, string message = "OnCollisionEnter2D")
    {
        target.SendMessage(message, new Collision2D(other.gameObject, Vector2.zero, new ContactPoint2D(new Vector2(1, 2), new Vector2(0, 1))), SendMessageOptions.DontRequireReceiver);
    }

    static void Enter(Component target, Component other, string message = "OnTriggerEnter2D")
    {
        target.SendMessage(message, other.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
    }

    [Fact]
    public void CannonCatchesTheBallAndFiresItAlongTheBarrel()
    {
        GameRun.Launch(() =>
        {
            var ball = Level();
            var gun = GameRun.Find<Gun>();
            var sent = new List<MechanicType>();
            MechanicBase.MechanicAction += sent.Add;
            Enter(gun, ball);
            Host.Frame();
            Assert.True(ball.Body.isKinematic);
            Assert.Equal(new Vector2(4, 1), ball.Body.position);
            var button = gun.GetComponentInChildren<GunButton>();
            Assert.True(button.gameObject.activeInHierarchy);
            Host.MouseUp(button.gameObject, Vector3.zero);
            Assert.False(ball.Body.isKinematic);
            Assert.Equal(new Vector2(0, 10), ball.Body.velocity);
            Assert.Equal(new[] { MechanicType.Cannon, MechanicType.CannonPush }, sent);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void Scratch()
    {
        GameRun.Launch(() =>
        {
            var ball = Level();
            var af = Child(null, "AF", false).AddComponent<ArrowFollow>(); Fill(af); af.GetComponent<LineRenderer>().SetVertexCount(3);
            SceneBuilder.Get<GameObject>(af, "followObj").transform.localPosition = new Vector3(3, 4, 0); af.gameObject.SetActive(true); Host.Frame();
            var lr = af.GetComponent<LineRenderer>(); Console.WriteLine("af " + lr.GetPosition(1) + " " + lr.GetPosition(2));
            foreach (var rr in UnityEngine.Object.FindObjectsOfType<RadiusRender>()) Console.WriteLine("rr " + rr.GetComponent<LineRenderer>().enabled + " " + rr.GetComponent<LineRenderer>().GetPosition(0) + " " + rr.GetComponent<LineRenderer>().GetPosition(30));
            var gun = GameRun.Find<Gun>(); gun.SetMode(Gun.Modes.AutomaticWaitPlayer);
            Host.Frames(5); Console.WriteLine("gun idle " + gun.transform.eulerAngles.z);
            Enter(gun, ball); for (int k = 0; k < 8; k++) { Host.Seconds(0.5f); Console.WriteLine("gun " + gun.transform.eulerAngles.z + " ball " + ball.transform.position + " kin " + ball.Body.isKinematic + " v " + ball.Body.velocity); }
            Enter(gun, ball); Console.WriteLine("recaught? kin " + ball.Body.isKinematic);
            Enter(gun, ball, "OnTriggerExit2D"); Enter(gun, ball); Console.WriteLine("after exit recaught? kin " + ball.Body.isKinematic);
            foreach (var e in Host.Exceptions) Console.WriteLine(e);
        });
    }
}
