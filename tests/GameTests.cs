/*
 * Drives the game through a hand-stepped engine. Each test loads a scene by index and advances
 * frames itself with Engine.Frame. It sets key, mouse and scroll input, then asserts on the live
 * object list, transforms, physics bodies, UI sprites and saved progress. The helpers share the
 * engine's static objects and input, so each test calls Load before anything else. Input set
 * between frames is seen only on the next Engine.Frame call.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes.
public class GameTests
{
    /// <summary>
    /// Registers the scenes before loading, then runs about 0.04 seconds of frames so objects
    /// created at startup exist before any assertion.
    /// </summary>
    static void Load(int scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Wait(0.04f);
    }

    static void Wait(float seconds)
    {
        // The frame count is seconds over the frame time, rounded; with a deltaTime of 0.02,
        // Wait(0.04f) runs two frames. Zero or less runs none.
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Holds the key for exactly one frame and releases it afterwards, so later frames don't see it
    /// still held.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Frame();
        Input.SetKey(key, false);
    }

    /// <summary>
    /// Gives null when no object has the name, and helpers such as Bar then throw on that null.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    static int Count(string name) => Engine.Objects.Count(o => o.name == name);

    /// <summary>
    /// The sprite's name stands for the bar's shown step, such as "Health2".
    /// </summary>
    static string Bar(string name) => Find(name).GetComponent<Image>().sprite.name;

    /// <summary>
    /// Only x and y are compared, within 0.01 units.
    /// </summary>
    static void Near(Vector2 expected, Transform transform) => Assert.True(Vector2.Distance(expected, transform.position) < 0.01f);

    [Fact]
    public void LevelGenBuildsTheRingAndSpawnsThePlayerOnARoomNode()
    {
        Load(2);
        Wait(1.3f);
        // Each entry is name, x, y and rotation rounded to whole degrees, in object-list order.
        // The twelve rooms ring a 4 by 4 square from -1 to 2 with an empty centre.
        Assert.Equal(new[]
        {
            "RoomCorner -1 -1 180", "RoomStraight 0 -1 270", "RoomStraight 1 -1 270", "RoomCorner 2 -1 270",
            "RoomStraight -1 0 0", "RoomStraight 2 0 0", "RoomStraight -1 1 0", "RoomStraight 2 1 0",
            "RoomCorner -1 2 90", "RoomStraight 0 2 270", "RoomStraight 1 2 270", "RoomCorner 2 2 0"
        }, Engine.Objects.Where(o => o.name.StartsWith("Room"))
            .Select(o => o.name + " " + o.transform.position.x + " " + o.transform.position.y + " " + Math.Round(o.transform.rotation.eulerAngles.z)));
        Transform player = Find("Player").transform;
        Assert.Contains(Engine.Objects, o => o.tag == "Room_Node" && Vector2.Distance(o.transform.position, player.position) < 0.001f);
        Vector3 spawnpoint = player.position;
        // Moving the player away and then pressing E must return it to the node recorded at
        // generation.
        player.position = Vector2.zero;
        Press(KeyCode.E);
        Near(spawnpoint, player);
    }

    [Fact]
    public void EachRoomGetsOnePropAtItsPropNodeTurnedByNinety()
    {
        Load(2);
        Wait(1.3f);
        foreach (Transform room in Engine.Objects.Where(o => o.name.StartsWith("Room")).Select(o => o.transform))
        {
            // Single throws if a room has no Crate or Barrel child, or more than one.
            Transform prop = Engine.Objects.Single(o => o.transform.parent == room && (o.name == "Crate" || o.name == "Barrel")).transform;
            Near(room.Find("PropNode").position, prop);
            Assert.Equal(0, Math.Round(prop.rotation.eulerAngles.z) % 90);
        }
    }

    [Fact]
    public void PlayerFacesTheMouseDashesAlongItAndStopsOnCollision()
    {
        Load(1);
        Rigidbody2D body = Find("Player").GetComponent<Rigidbody2D>();
        // A mouse to the right at the same screen height must turn the player to z 270, within
        // three decimals.
        Input.mousePosition = new Vector3(1000, 360, 0);
        Engine.Frame();
        Assert.Equal(270, body.transform.rotation.eulerAngles.z, 3);
        // With the mouse straight above, holding Mouse1 dashes the player up the y axis.
        Input.mousePosition = new Vector3(640, 700, 0);
        Input.SetKey(KeyCode.Mouse1, true);
        Wait(0.2f);
        Input.SetKey(KeyCode.Mouse1, false);
        Assert.True(body.velocity.y > 0.8f);
        // It reaches the wall at y 1.
        Wait(1.5f);
        Assert.Equal(Vector2.zero, body.velocity);
    }

    [Fact]
    public void HitsStepTheHealthBarAndRespawnAndTheFifthLoadsTheMenu()
    {
        Load(1);
        Transform player = Find("Player").transform;
        for (int hit = 1; hit < 5; hit++)
        {
            // On each hit, from (-0.5, 0.5), the bar goes to the next step, from Health1 to
            // Health4, and the player returns to the origin.
            player.position = new Vector3(-0.5f, 0.5f, 0);
            Press(KeyCode.E);
            Assert.Equal("Health" + hit, Bar("HealthBar"));
            Near(Vector2.zero, player);
        }
        // A fifth hit leaves the act for the menu, where the Buttons object exists.
        Press(KeyCode.E);
        Assert.NotNull(Find("Buttons"));
    }

    [Fact]
    public void ThrowsAtMostThreeKnivesOnePerCooldownWithTheKnifeBar()
    {
        Load(1);
        Press(KeyCode.Mouse0);
        // The second press, one frame later, falls inside the cooldown, so it throws nothing.
        Press(KeyCode.Mouse0);
        Assert.Equal(1, Count("Knife"));
        Assert.Equal("Knives1", Bar("KnivesBar"));
        // Three more throws, a second apart, would make four knives, but the count stops at three.
        for (int i = 0; i < 3; i++)
        {
            Wait(1);
            Press(KeyCode.Mouse0);
        }
        Assert.Equal(3, Count("Knife"));
        Assert.Equal("Knives3", Bar("KnivesBar"));
    }

    [Fact]
    public void KnifeSticksInTheWallAndGoesAfterFiveSeconds()
    {
        Load(1);
        Input.mousePosition = new Vector3(640, 700, 0);
        Engine.Frame();
        Press(KeyCode.Mouse0);
        Wait(0.5f);
        GameObject knife = Find("Knife");
        // The knife is reparented to the wall and loses its collider and body, so it stays stuck.
        Assert.Same(Find("Wall").transform, knife.transform.parent);
        Assert.Null(knife.GetComponent<BoxCollider2D>());
        Assert.Null(knife.GetComponent<Rigidbody2D>());
        // A destroyed object converts to false. The knife is still there at 4.5 seconds and gone
        // at 5.5.
        Wait(4);
        Assert.True(knife);
        Wait(1);
        Assert.False(knife);
    }

    [Fact]
    public void GrenadePushesOnlyInReachAndSightAndHurtsOnContact()
    {
        Load(1);
        Transform player = Find("Player").transform;
        Rigidbody2D grenade = Find("Grenade").GetComponent<Rigidbody2D>();
        // Out of reach, then in reach behind the wall, then in sight.
        foreach (Vector3 at in new[] { new Vector3(0.5f, 1.2f, 0), new Vector3(0, 0.93f, 0), new Vector3(0.25f, 1.2f, 0) })
        {
            Assert.Equal(Vector2.zero, grenade.velocity);
            player.position = at;
            Wait(0.1f);
        }
        // Only the in-sight position pushes the grenade, and the push is along positive x.
        Assert.True(grenade.velocity.x > 0.5f);
        Wait(0.3f);
        Assert.False(grenade);
        // Touching the grenade destroys it and costs one health step.
        Assert.Equal("Health1", Bar("HealthBar"));
    }

    [Fact]
    public void CameraFollowsZoomsWithinBoundsAndFollowsATargetForAWhile()
    {
        Load(1);
        Camera camera = Find("Main Camera").GetComponent<Camera>();
        Find("Player").transform.position = new Vector3(0.5f, 0.5f, 0);
        foreach (float scroll in new[] { 5f, -5f })
        {
            Input.scroll = scroll;
            Engine.Frame();
            // A scroll of 5 stops at the smallest size, 0.75; a scroll of -5 stops at the largest,
            // 2.5.
            Assert.Equal(scroll > 0 ? 0.75f : 2.5f, camera.orthographicSize);
        }
        // After 0.9 seconds the camera is on the exit at (1, 0). Once the one-second follow has
        // ended, it is back on the player.
        camera.GetComponent<CameraBase>().SetTarget(Find("Exit").transform, 1);
        Wait(0.9f);
        Near(new Vector2(1, 0), camera.transform);
        Wait(1);
        Near(new Vector2(0.5f, 0.5f), camera.transform);
    }

    [Fact]
    public void ExitNeedsThePickupLeadsToLevel2AndTheLastSavesTheActAndGoesToTheMenu()
    {
        PlayerPrefs.SetInt("CompletedActs", 0);
        Load(1);
        Transform player = Find("Player").transform;
        GameObject level1 = Find("Level1");
        // Each pass asserts the result of the previous move. The first step onto the exit at x 1
        // does nothing, x -1 comes before it works, and the second step at 1 hides Level1. The
        // player then reaches 9 and 11 in the next level, the last ending the act.
        foreach (float x in new float[] { 1, -1, 1, 9, 11 })
        {
            // Reloading on every pass shows the act isn't saved before the end.
            GameManager.LoadProgress();
            Assert.Equal(x < 2, level1.activeInHierarchy);
            Assert.Equal(0, GameManager.completedActs);
            player.position = new Vector3(x, 0, 0);
            Wait(0.04f);
        }
        Assert.NotNull(Find("Buttons"));
        GameManager.LoadProgress();
        Assert.Equal(1, GameManager.completedActs);
    }

    [Fact]
    public void LoadProgressGivesWhatSaveProgressLastSavedEvenALowerAct()
    {
        // The last save wins even when it is lower.
        GameManager.SaveProgress(3);
        GameManager.SaveProgress(2);
        GameManager.LoadProgress();
        Assert.Equal(2, GameManager.completedActs);
    }

    [Fact]
    public void MenuButtonsLoadASceneAndQuit()
    {
        Load(0);
        Find("Buttons").GetComponent<ExitGame>().Quit();
        Assert.True(Application.hasQuit);
        // The scene switch takes effect only after one more frame.
        Find("Buttons").GetComponent<GoToScene>().SwitchScene(2);
        Engine.Frame();
        Assert.NotNull(Find("LevelGen"));
    }

    [Fact]
    public void GrenadeDrawsAClosedCircleOfSixtyOnePointsAtItsRadius()
    {
        Load(1);
        LineRenderer line = Find("Grenade").GetComponent<LineRenderer>();
        Assert.Equal(61, line.positionCount);
        // Sixty-one points make sixty segments, each point 0.3 from the centre within four
        // decimals.
        Assert.All(Enumerable.Range(0, 61), i => Assert.Equal(0.3f, Vector2.Distance(line.GetPosition(i), Vector2.zero), 4));
        Assert.Equal(new object[] { 0.0025f, 0.0025f, Color.red, Color.red }, new object[] { line.startWidth, line.endWidth, line.startColor, line.endColor });
    }

    [Fact]
    public void BackgroundScrollsOnItsOwnInTheMenuAndFollowsTheCameraInTheAct()
    {
        Load(0);
        Material material = Find("Background").GetComponent<MeshRenderer>().material;
        float before = material.mainTextureOffset.x;
        Wait(1);
        // In the menu the offset grows by 0.2 per second, with x and y kept equal.
        Assert.Equal(before + 0.2f, material.mainTextureOffset.x, 3);
        Assert.Equal(material.mainTextureOffset.x, material.mainTextureOffset.y, 3);
        Load(1);
        // In the act, once the player has stood at (4, 2) for two seconds, the offset settles at
        // (0.25, -0.5).
        Find("Player").transform.position = new Vector3(4, 2, 0);
        Wait(2);
        Vector2 offset = Find("Background").GetComponent<MeshRenderer>().material.mainTextureOffset;
        Assert.Equal(0.25f, offset.x, 3);
        Assert.Equal(-0.5f, offset.y, 3);
    }
}
