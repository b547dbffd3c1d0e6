// The engine host's part: the three scenes, wired as the inspector would wire them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Array order is the build index: 0 is the menu, 1 the act with two levels and 2 the
        // generated level, so LoadScene and the play command pick by position.
        SceneManager.scenes = new Action[] { Menu, Act, GeneratedLevel };
        // The knife's layer ignores the player's.
        Physics2D.IgnoreLayerCollision(8, 9);
    }

    static void Menu()
    {
        MainCamera(5);
        ScrollUV background = Background(null);
        background.autoScroll = true;
        background.scrollSpeed = 0.1f;
        // Both button scripts share one object; Program finds each by type among the active
        // objects.
        Make("Buttons", 0, 0).AddComponent<GoToScene>().gameObject.AddComponent<ExitGame>();
    }

    static void Act()
    {
        GameObject camera = MainCamera(1.5f);
        camera.AddComponent<CameraBase>();
        // Follow mode maps x to offset.y and y to offset.x, as a quad turned 90 degrees needs.
        Background(camera.transform).transform.rotation = Quaternion.Euler(0, 0, 90);
        Player();
        // Level2 is built first so that Level1's exit can be given it and its Spawnpoint child; it
        // is then deactivated, so only Level1 runs, collides and is listed at the start.
        GameObject level2 = Level("Level2", 10, null);
        Level("Level1", 0, level2);
        level2.SetActive(false);
    }

    static void GeneratedLevel()
    {
        MainCamera(2.5f);
        // Props are deactivated as soon as they are made, so they stay out of Engine.Objects and
        // serve only as templates.
        GameObject[] props = { Prefab(Make("Crate", 0, 0)), Prefab(Make("Barrel", 0, 0)) };
        GameObject generator = Make("LevelGen", 0, 0);
        SimpleLevelGen levelGen = generator.AddComponent<SimpleLevelGen>();
        levelGen.roomStraightPrefabs = new[] { Room("RoomStraight", props) };
        levelGen.roomCornerPrefabs = new[] { Room("RoomCorner", props) };
        // Player() puts a full player in the scene, and Prefab switches it off, so it is only the
        // template given to SpawnPlayer and no live player stays at the origin.
        generator.AddComponent<SpawnPlayer>().playerPrefab = Prefab(Player());
    }

    static GameObject Make(string name, float x, float y, Transform parent = null, float z = 0)
    {
        // The parent is set before the position, so x, y and z are world coordinates and the
        // Transform stores the matching local offset.
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    static GameObject Prefab(GameObject prefab)
    {
        // An inactive object is left out of Engine.Objects: it gets no messages, takes no part in
        // physics and is not shown, while Instantiate turns its copy on.
        prefab.SetActive(false);
        return prefab;
    }

    static void Box(GameObject owner, float size, bool isTrigger = false, float height = 0)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        // A height of zero or less makes the box square: Box(pickup, 0.2f, true) gives 0.2 by 0.2,
        // and Box(knife, 0.05f, false, 0.1f) gives 0.05 by 0.1.
        box.size = new Vector2(size, height > 0 ? height : size);
        box.isTrigger = isTrigger;
    }

    static Image Bar(string name, int sprites, out Sprite[] types)
    {
        // Bar("Health", 5, ...) yields sprites named Health0 to Health4 and an Image on a new root
        // object named HealthBar; the Image starts with no sprite.
        types = Enumerable.Range(0, sprites).Select(i => new Sprite { name = name + i }).ToArray();
        return Make(name + "Bar", 0, 0).AddComponent<Image>();
    }

    static GameObject MainCamera(float size)
    {
        GameObject camera = Make("Main Camera", 0, 0, null, -4);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = size;
        return camera;
    }

    static ScrollUV Background(Transform parent)
    {
        GameObject background = Make("Background", 0, 0, parent);
        background.transform.localScale = new Vector3(4, 4, 1);
        background.AddComponent<MeshRenderer>();
        return background.AddComponent<ScrollUV>();
    }

    // The player, with the knife prefab.
    static GameObject Player()
    {
        GameObject knife = Prefab(Make("Knife", 0, 0));
        // Layer 9 against the player's layer 8 is the pair that Register ignores, so copies of the
        // knife never collide with the player.
        knife.layer = 9;
        knife.AddComponent<Knife>();
        knife.AddComponent<Rigidbody2D>();
        Box(knife, 0.05f, false, 0.1f);
        GameObject player = Make("Player", 0, 0);
        player.tag = "Player";
        player.layer = 8;
        player.AddComponent<Rigidbody2D>();
        Box(player, 0.1f);
        PlayerBase playerBase = player.AddComponent<PlayerBase>();
        // The out argument writes the sprite array straight into the script's field, while the
        // Image is returned.
        playerBase.healthbarImage = Bar("Health", 5, out playerBase.healthBarTypes);
        ThrowWeapon throwWeapon = player.AddComponent<ThrowWeapon>();
        throwWeapon.throwableBarImage = Bar("Knives", 4, out throwWeapon.throwableBarTypes);
        throwWeapon.knifePrefab = knife;
        throwWeapon.knifeThrowForce = 300;
        throwWeapon.knifeThrowCooldown = 1;
        return player;
    }

    // Spawnpoint at (x, 0), pickup left, exit right, a wall above and a grenade beyond it.
    static GameObject Level(string name, float x, GameObject nextLevel)
    {
        GameObject level = Make(name, x, 0);
        Make("Spawnpoint", x, 0, level.transform);
        Box(Make("Wall", x, 1, level.transform), 2, false, 0.05f);
        GameObject grenade = Make("Grenade", x, 1.2f, level.transform);
        grenade.AddComponent<Rigidbody2D>();
        Box(grenade, 0.06f);
        grenade.AddComponent<EnemyFlowGranade>();
        grenade.AddComponent<DrawCircle>().radius = 0.3f;
        GameObject exit = Make("Exit", x + 1, 0, level.transform);
        Box(exit, 0.3f, true);
        SwitchLevel switchLevel = exit.AddComponent<SwitchLevel>();
        // Only the level with no successor is marked last; for it, the next level and its
        // spawnpoint stay null.
        switchLevel.isLastLevel = nextLevel == null;
        switchLevel.currentAct = 1;
        switchLevel.enableNextLevel = nextLevel;
        switchLevel.disableCurrentLevel = level;
        switchLevel.nextLevelSpawnpoint = nextLevel?.transform.Find("Spawnpoint");
        GameObject pickup = Make("Pickup", x - 1, 0, level.transform);
        Box(pickup, 0.2f, true);
        // The pickup is linked to this level's own exit, not to the next level.
        pickup.AddComponent<CollectiveObject>().switchLevelObject = switchLevel;
        return level;
    }

    static GameObject Room(string name, GameObject[] props)
    {
        GameObject room = Make(name, 0, 0);
        Make("Node", 0, -0.2f, room.transform).tag = "Room_Node";
        // RoomPropNode is a plain object held by the editor script; when it is serializable,
        // Instantiate copies it for each room and points propNode at the copied PropNode child.
        RoomPropNode propNode = new RoomPropNode { propNode = Make("PropNode", 0.2f, 0.2f, room.transform).transform, propPrefabs = props };
        room.AddComponent<RoomPropEditor>().propNode = propNode;
        return Prefab(room);
    }
}
