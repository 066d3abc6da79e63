using Sytatro;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>Boots and starts level 1-0 (the level scene); returns the ball.</summary>
    static Player Play()
    {
        GameRun.NewInstall();
        GameController.Start(1, 0);
        Host.Frames(2);
        return GameRun.Find<Player>();
    }

    /// <summary>Press on the ball, drag to (x, y) off it, and release unless told not to.</summary>
    static void Aim(float x, float y, bool release = true)
    {
        var input = GameRun.Find<PlayerInput>().gameObject;
        Vector3 ball = input.transform.position, to = ball + new Vector3(x, y, 0);
        Host.MouseDown(input, Camera.main.WorldToScreenPoint(ball));
        Host.MouseDrag(input, Camera.main.WorldToScreenPoint(to));
        Host.Frame();
        if (release)
        {
            Host.MouseUp(input, Camera.main.WorldToScreenPoint(to));
            Host.Frame();
        }
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
    }

    [Fact]
    public void DragAndReleaseLaunchesTheBallInTheDraggedDirection()
    {
        GameRun.Launch(() =>
        {
            var ball = Play();
            Aim(1.5f, 1.5f, false);
            Assert.Equal(States.Targeting, ball.State);
            var dots = GameRun.Find<TrajectoryRender>();
            Assert.True(dots.GetComponent<MeshRenderer>().enabled);
            Assert.True(dots.GetComponent<MeshFilter>().mesh.vertexCount >= 40);
            var arrow = GameRun.Find<Arrow>().GetComponent<LineRenderer>();
            Assert.True(arrow.enabled);
            Near(new Vector3(1.5f, 1.5f, -1), arrow.GetPosition(2));
            Near(new Vector3(0.9f, 0, 0), GameRun.Find<RadiusRender>().GetComponent<LineRenderer>().GetPosition(0));

            Aim(1.5f, 1.5f);
            Assert.Equal(States.Fly, ball.State);
            // Power (2.12 - min 0.5) / (max 2.5 - min 0.5) of the profile's maxBallSpeed 4.
            Near(new Vector2(1, 1).normalized * 4 * (1.5f * Mathf.Sqrt(2) - 0.5f) / 2, ball.Body.velocity);
            Assert.False(dots.GetComponent<MeshRenderer>().enabled);
            Assert.False(arrow.enabled);
            Assert.Equal(1, LevelStatistic.Get(ConditionType.jump));
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void AimingRules()
    {
        GameRun.Launch(() =>
        {
            var ball = Play();
            Aim(0.3f, 0);
            Assert.Equal(States.Basic, ball.State);
            Assert.Equal(Vector2.zero, ball.Body.velocity);

            Aim(10, 0);
            Near(new Vector2(4, 0), ball.Body.velocity);
            Aim(0, 2);
            Near(new Vector2(4, 0), ball.Body.velocity);

            ball.Body.velocity = new Vector2(0.05f, 0);
            Host.Seconds(0.4f);
            Assert.Equal(States.Fly, ball.State);
            Host.Seconds(0.2f);
            Assert.Equal(States.Basic, ball.State);
            Aim(0, 2.5f);
            Near(new Vector2(0.05f, 4), ball.Body.velocity);
            Assert.Empty(Host.Exceptions);
        });
    }

    [Fact]
    public void CustomSettingsSetTheRadiiAndTheLaunchPower()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            var custom = CustomSettings.setting;
            custom.UseCustomSetting = true;
            custom._minRadius = 1;
            custom._maxRadius = 3;
            custom.maxJumpPower = 10;
            custom.maxTargetingPercent = 0.4f;
            GameController.Start(1, 0);
            Host.Frames(2);
            var ball = GameRun.Find<Player>();
            Aim(1.5f, 0);
            Near(new Vector2(2.5f, 0), ball.Body.velocity);
            ball.Body.velocity = Vector2.zero;
            Host.Seconds(custom.StayTimeToStatic + 0.1f);
            Aim(10, 0);
            Near(new Vector2(4, 0), ball.Body.velocity);
        });
    }

    [Fact]
    public void AimingRingFollowsTheCameraSize()
    {
        GameRun.Launch(() =>
        {
            Play();
            var input = GameRun.Find<PlayerInput>();
            SceneBuilder.Set(input, "_spriteScale", SpriteScale.Pixel);
            SceneBuilder.Set(input, "_scale", 72f);
            Camera.main.orthographicSize = 10;
            Host.Frame();
            Assert.Equal(new Vector3(2, 2, 1), input.transform.localScale);
        });
    }

    [Fact]
    public void ReachingTheFinishWinsTheLevel()
    {
        GameRun.Launch(() =>
        {
            var ball = Play();
            bool won = false;
            PlayerController.WinAction += () => won = true;
            var finish = System.Array.Find(Object.FindObjectsOfType<Collider2D>(), c => c.tag == "Finish");
            ball.SendMessage("OnTriggerEnter2D", finish);
            Assert.Equal(States.Winner, ball.State);
            Assert.Null(GameRun.Find<PlayerInput>());
            Host.Seconds(1.1f);
            Assert.True(won);
            Assert.Equal(UIState.GameWin, UIController.CurrState);
            Assert.Equal(ModeState.Passed, Progress.GetProgress(1, 0, true).State);
            Assert.Empty(Host.Exceptions);
        });
    }
}
