/*
 * Tests the ball's aiming and launch by pressing on the PlayerInput object and dragging by world
 * offsets converted to screen points. It then reads the ball's state, its body velocity and the
 * aiming line renderers. Aim only works after Level has started a level, because it needs
 * PlayerInput and the main camera.
 */
using Sytatro;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>Boots and starts level 1-0; returns the ball (at the origin, 0.8 wide).</summary>
    internal static Player Level()
    {
        GameRun.NewInstall();
        GameController.Start(1, 0);
        Host.Frames(2);
        return GameRun.Find<Player>();
    }

    /// <summary>Press on the ball, drag by (x, y), release unless told not to.</summary>
    internal static void Aim(float x, float y, bool release = true)
    {
        var input = GameRun.Find<PlayerInput>().gameObject;
        Vector3 from = input.transform.position, to = from + new Vector3(x, y, 0);
        Host.MouseDown(input, Camera.main.WorldToScreenPoint(from));
        Host.MouseDrag(input, Camera.main.WorldToScreenPoint(to));
        // A frame after the drag lets the trajectory, arrow and radius visuals update before they
        // are read or the press ends.
        Host.Frame();
        if (release)
        {
            Host.MouseUp(input, Vector3.zero);
            Host.Frame();
        }
    }

    internal static void Near(Vector3 expected, Vector3 actual)
    {
        // Vectors count as equal when their difference is shorter than 0.001; the message shows
        // both.
        Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
    }

    [Fact]
    public void DragAndReleaseLaunchesTheBallInTheDraggedDirection() => GameRun.Launch(() =>
    {
        var ball = Level();
        Aim(1.5f, 1.5f, false);
        var dots = GameRun.Find<TrajectoryRender>();
        Assert.True(dots.GetComponent<MeshRenderer>().enabled);
        Assert.True(dots.GetComponent<MeshFilter>().mesh.vertexCount >= 40);
        var arrow = GameRun.Find<Arrow>().GetComponent<LineRenderer>();
        // The arrow's third point sits at the drag offset from the ball at the origin, with z -1.
        Near(new Vector3(1.5f, 1.5f, -1), arrow.GetPosition(2));
        // The radius ring passes through x 0.9, the minimum drag length.
        Near(new Vector3(0.9f, 0, 0), GameRun.Find<RadiusRender>().GetComponent<LineRenderer>().GetPosition(0));
        Near(new Vector3(-4, 2, -1), GameRun.Find<ArrowFollow>().GetComponent<LineRenderer>().GetPosition(2));

        Aim(1.5f, 1.5f);
        Assert.Equal(States.Fly, ball.State);
        // Power (2.12 - min 0.9) / (max 2.9 - min 0.9) of the profile's maxBallSpeed 4.
        Near(new Vector2(1, 1).normalized * 2 * (1.5f * (float)System.Math.Sqrt(2) - 0.9f), ball.Body.velocity);
        Assert.False(dots.GetComponent<MeshRenderer>().enabled || arrow.enabled);
        Assert.Empty(Host.Exceptions);
    });

    [Fact]
    public void AimingRules() => GameRun.Launch(() =>
    {
        var ball = Level();
        // A drag of 0.85 is below the 0.9 minimum, so nothing launches.
        Aim(0.85f, 0);
        Assert.Equal(States.Basic, ball.State);
        Assert.Equal(Vector2.zero, ball.Body.velocity);
        // A drag of 10 is past the 2.9 maximum and is clamped to the full speed of 4.
        Aim(10, 0);
        Near(new Vector2(4, 0), ball.Body.velocity);
        // While the ball flies, a new drag is ignored and the velocity stays the same.
        Aim(0, 2);
        Near(new Vector2(4, 0), ball.Body.velocity);

        ball.Body.velocity = new Vector2(0.05f, 0);
        // A ball moving at 0.05 is back in Basic after 0.6 seconds, so it can be aimed again.
        Host.Seconds(0.6f);
        Assert.Equal(States.Basic, ball.State);
        Aim(0, 1f);
        // A drag of 1.0 gives (1.0 - 0.9) / 2.0 * 4 = 0.2 upward, added to the leftover 0.05
        // sideways rather than replacing it.
        Near(new Vector2(0.05f, 0.2f), ball.Body.velocity);

        var input = GameRun.Find<PlayerInput>();
        SceneBuilder.Set(input, "_spriteScale", SpriteScale.Pixel);
        SceneBuilder.Set(input, "_scale", 72f);
        Camera.main.orthographicSize = 10;
        Host.Frame();
        Assert.Equal(new Vector3(2, 2, 1), input.transform.localScale);
    });

    [Fact]
    public void ReachingTheFinishWinsTheLevel() => GameRun.Launch(() =>
    {
        var ball = Level();
        bool won = false;
        PlayerController.WinAction += () => won = true;
        // The finish trigger is sent directly: winning removes PlayerInput at once, but WinAction
        // only fires once time passes, here 1.1 seconds.
        ball.SendMessage("OnTriggerEnter2D", ball.transform.parent.Find("Finish").GetComponent<Collider2D>());
        Assert.Equal(States.Winner, ball.State);
        Assert.Null(GameRun.Find<PlayerInput>());
        Host.Seconds(1.1f);
        Assert.True(won);
        Assert.Equal(ModeState.Passed, Progress.GetProgress(1, 0, true).State);
    });
}
