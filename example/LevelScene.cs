/*
 * Builds one level's objects under an inactive root and then activates it. BootScene registers
 * this builder under every level's day-mode scene name, so all levels get this same layout. The
 * ball, its input, arrow and pointer are wired to each other through SceneBuilder's Set, and Fill
 * creates the gun's child points.
 */
using Sytatro;
using UnityEngine;
using static SceneBuilder;

/// <summary>
/// A level scene as the host would load it: the ball with its aiming input, arrow, trajectory dots and radius rings,
/// a cannon with its fire button, a bouncy floor, three stars, the finish with an arrow pointing to it, and the hint
/// shown after a tutorial. The camera is the boot scene's.
/// </summary>
public static class LevelScene
{
    public static void Build()
    {
        var root = Child(null, "Level", false);

        var ball = Child(root, "Player");
        // The Player tag is what CollisionMechanic compares against on collision.
        ball.tag = "Player";
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        var player = ball.AddComponent<Player>();

        var input = Child(ball, "PlayerInput").AddComponent<PlayerInput>();
        input.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        Set(input, "player", player);
        Set(input, "_spriteScale", SpriteScale.World);
        Set(input, "_minRadius", 0.9f);
        Set(input, "_maxRadius", 2.9f);
        // The player and its input reference each other, and the input is a child of the ball with
        // its own trigger collider.
        Set(player, "_input", input);

        var arrow = Child(ball, "Arrow").AddComponent<Arrow>();
        // The arrow and the finish pointer each start with three vertices, and the arrow's line is
        // hidden at first.
        arrow.GetComponent<LineRenderer>().SetVertexCount(3);
        arrow.GetComponent<LineRenderer>().enabled = false;
        Set(arrow, "_input", input);
        Set(arrow, "setZeroPosition", true);

        var trajectory = Child(root, "Trajectory").AddComponent<TrajectoryRender>();
        trajectory.GetComponent<MeshRenderer>().enabled = false;
        Set(player, "_trajectory", trajectory);
        Child(root, "StartRadius").AddComponent<RadiusRender>();
        // Only EndRadius gets a radius type of 1, while StartRadius keeps its default.
        Set(Child(root, "EndRadius").AddComponent<RadiusRender>(), "_radiusType", 1);

        var floor = Child(root, "Floor");
        floor.transform.position = new Vector3(0f, -3f, 0f);
        var floorCollider = floor.AddComponent<BoxCollider2D>();
        floorCollider.size = new Vector2(20f, 1f);
        // A 20-wide floor 3 units down, with a bounciness of 0.7.
        floorCollider.sharedMaterial = new PhysicsMaterial2D("Bounce") { bounciness = 0.7f };
        floor.AddComponent<BouncyPlatfrom>();

        var gun = Child(root, "Gun").AddComponent<Gun>();
        gun.transform.position = new Vector3(4f, 0f, 0f);
        gun.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        Fill(gun);
        // Fill named the gun's empty children after its fields, which is why Find locates
        // linkPoint and movePoint by those names.
        gun.transform.Find("linkPoint").localPosition = new Vector3(0f, 1f, 0f);
        gun.transform.Find("movePoint").gameObject.AddComponent<BoxCollider2D>();
        Set(gun.transform.Find("movePoint").gameObject.AddComponent<GunButton>(), "_gun", gun);

        // Three stars at y = 3, at x = -2, 0 and 2.
        foreach (var x in new[] { -2f, 0f, 2f })
        {
            var star = Child(root, "Star");
            star.transform.position = new Vector3(x, 3f, 0f);
            star.AddComponent<BoxCollider2D>().isTrigger = true;
            star.AddComponent<Star>();
        }

        var finish = Child(root, "Finish");
        finish.tag = "Finish";
        finish.transform.position = new Vector3(-4f, 2f, 0f);
        finish.AddComponent<BoxCollider2D>().isTrigger = true;
        // The pointer is a child of the ball and follows the finish object.
        var pointer = Child(ball, "FinishPointer").AddComponent<ArrowFollow>();
        pointer.GetComponent<LineRenderer>().SetVertexCount(3);
        Set(pointer, "followObj", finish);

        var training = Child(root, "TrainingInLevel").AddComponent<TrainingInLevel>();
        Set(training, "hint", Child(training.gameObject, "Hint", false));

        root.SetActive(true);
    }
}
