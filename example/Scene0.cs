/*
 * Builds scene 0 entirely in code and wires the references between components by hand. The camera
 * carries the menu, follow and HUD scripts; the player gets a collider, a body, a controller and a
 * model with hats. Floor, crate and wall pieces sit under an inactive holder, so only their clones
 * take part in frames, and two floor clones at x 0 and 40 start as spawned tiles.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Scene0
{
    public static void Build()
    {
        var skin = new GUISkin();
        var camera = Make("Main Camera", 0, 8);
        camera.transform.position = new Vector3(0, 8, -10);
        camera.transform.rotation = Quaternion.Euler(20, 0, 0);
        var menu = camera.AddComponent<MainMenu>();
        var follow = camera.AddComponent<CameraController>();
        follow.yOffset = 3;
        var hud = camera.AddComponent<HUD>();

        var player = Make("Player", 0, 1);
        player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        player.AddComponent<Rigidbody>();
        var controller = player.AddComponent<PlayerController>();
        // These masks match the layers set below: floor objects are on layer 8, walls on layer 9.
        controller.groundMask = 1 << 8;
        controller.wallMask = 1 << 9;
        var model = Make("Model", 0, 1, player);
        // The Death trigger sends Die to the model's components, AnimEvents among them, one second
        // later.
        model.AddComponent<Animator>().clipEvents["Death"] = ("Die", 1);
        model.AddComponent<AnimEvents>();
        controller.superSpeedObj = Make("SuperSpeed", 0, 1, player);
        controller.superSpeedObj.SetActive(false);

        menu.skin = hud.skin = skin;
        menu.pC = hud.pC = controller;
        menu.cC = follow;
        menu.hud = hud;
        // Indexed in step with accessPrices: hat 0 is free, hat 1 costs 10, hat 2 costs 25.
        menu.accessories = new[] { Make("Hat 0", 0, 2, model), Make("Hat 1", 0, 2, model), Make("Hat 2", 0, 2, model) };
        menu.accessPrices = new[] { 0, 10, 25 };

        var music = Make("Music", 0, 0);
        music.AddComponent<AudioSource>();
        var musicManager = music.AddComponent<MusicManager>();
        musicManager.goSound = new AudioClip { name = "Go" };
        musicManager.playMusic = new AudioClip { name = "Play Music" };
        var sounds = Make("Sounds", 0, 0);
        sounds.AddComponent<AudioSource>();
        sounds.AddComponent<SoundMaker>().sounds = new[] { new AudioClip { name = "Pickup" }, new AudioClip { name = "Death" }, new AudioClip { name = "Break" }, new AudioClip { name = "Boost" } };
        Make("Highscores", 0, 0).AddComponent<Highscores>();
        Make("Ads", 0, 0).AddComponent<PlayRewardedAd>();

        var prefabs = Make("Prefabs", 0, 0);
        // Inactive, so nothing under it is live; Instantiate detaches each clone's root, which
        // makes the copies live.
        prefabs.SetActive(false);
        var crates = Make("Crates", 0, 0, prefabs);
        for (int i = 0; i < 2; i++)
        {
            var piece = Make("Crate", 0.5f + i, 0.5f, crates);
            piece.AddComponent<BoxCollider>();
            piece.AddComponent<Rigidbody>();
            piece.AddComponent<Obstacle>().breakable = true;
        }
        var floor = Make("Floor", 0, 0, prefabs);
        floor.layer = 8;
        var box = floor.AddComponent<BoxCollider>();
        // The box spans x 0 to 40 with its top at y 0, so each floor tile is 40 wide.
        box.center = new Vector3(20, -0.5f, 0);
        box.size = new Vector3(40, 1, 1);
        var generator = floor.AddComponent<ObstacleGenerator>();
        generator.obstacles = new[] { crates };
        generator.obstaclePoints = new[] { Make("Point", 30, 0, floor).transform };
        for (int i = 0; i < 3; i++)
        {
            var pickup = Make("Pickup", 10 + 2 * i, 1.5f, floor);
            pickup.AddComponent<BoxCollider>();
            pickup.AddComponent<Rigidbody>();
            pickup.AddComponent<Pickup>();
        }
        var wall = Make("Wall", 0, 0, prefabs);
        wall.layer = 9;
        box = wall.AddComponent<BoxCollider>();
        // A one-unit column from x 39 to 40 and y 0 to 39, the tile's right edge.
        box.center = new Vector3(39.5f, 19.5f, 0);
        box.size = new Vector3(1, 39, 1);

        var tiles = Make("TileManager", 0, 0).AddComponent<TileManager>();
        tiles.skin = skin;
        tiles.groundTiles = new[] { floor, wall };
        tiles.wallTiles = new[] { wall, floor };
        tiles.spawnedTiles = new List<GameObject> { Object.Instantiate(floor, new Vector3(0, 0, 0), Quaternion.identity), Object.Instantiate(floor, new Vector3(40, 0, 0), Quaternion.identity) };
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        // The parent is set first, so x and y are world coordinates; the position setter subtracts
        // the parent's position.
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }
}
