// The start: does the host's part, as the Unity scene and a player would. It builds the level from the game's
// own classes, then reads commands, one a line: KEYS [FRAMES], keys joined with + (- for none), held FRAMES
// frames (1 if left out) and then released for one; after each line it prints where the game stands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MoreMountains.Feedbacks;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

var level = new Level();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    try
    {
        level.Run(line);
    }
    catch (Exception e) when (e is ArgumentException or FormatException or OverflowException)
    {
        // a key or a count that does not parse: nothing is played
        Console.WriteLine("Not a command: " + line);
        continue;
    }

    Console.WriteLine(level.Status());
}

// The level as the scene holds it: interactables in a row to the right of the spawn point, one every 3 units,
// the enemy patrolling below.
public class Level
{
    public readonly PlayerController Player;
    public readonly Slider StaminaBar, PowerBar;
    public readonly TextMeshProUGUI PuzzleText;
    public readonly GameObject Popup, PuzzleUI, Chest1, Enemy, Camera;
    public readonly GameObject[] Fires = new GameObject[3];
    public readonly Light2D Flashlight, Lamp, EnemyLight;

    public Level()
    {
        Engine.Clear();
        Add<GameManager>(Make("GameManager"));
        Add<SoundController>(Add<AudioSource>(Make("SoundController")).gameObject);
        GameObject ui = Make("Canvas");
        StaminaBar = Add<Slider>(Make("StaminaBar", parent: ui));
        PowerBar = Add<Slider>(Make("PowerBar", parent: ui));
        PuzzleText = Add<TextMeshProUGUI>(Make("PuzzleText", parent: ui));
        Add<UIController>(ui, ("staminaSlider", StaminaBar));
        Animator transition = Add<Animator>(Make("Transition", parent: ui));

        GameObject player = Make("Player");
        player.tag = "Player";
        GameObject spawnPoint = Make("SpawnPoint");
        Add<Animator>(player);
        Add<Rigidbody2D>(player);
        Add<Collider2D>(player);
        Flashlight = Add<Light2D>(Make("Flashlight", parent: player));
        Add<LightController>(Flashlight.gameObject, ("slider", PowerBar));
        Add<OnInteractable>(Add<Collider2D>(Make("Reach", parent: player)).gameObject);
        Player = Add<PlayerController>(player, ("spawnPoint", spawnPoint.transform), ("teleport", Clip("teleport")));

        // the popups update after the player's reach, so the E that closes the puzzle UI does not open it again
        Popup = Make("ItemPopup", parent: ui);
        Make("Frame", parent: Popup);
        Add<Image>(Make("Item", parent: Popup));
        Add<ClosePopup>(Popup).gameObject.SetActive(false);
        PuzzleUI = Make("PuzzleUI", parent: ui);
        Add<ClosePopup>(PuzzleUI).gameObject.SetActive(false);

        PuzzleBase1 puzzleBase = Interactable<PuzzleBase1>("PuzzleBase1", 12,
            ("puzzleCompleteSound", Clip("puzzle complete")), ("transition", transition), ("text", PuzzleText));
        Chest1 = Interactable<Chest>("Chest1", 3, ("itemPopup", Popup), ("interact", Clip("chest")), ("puzzleBase1", puzzleBase)).gameObject;
        Interactable<Chest>("Chest2", 6, ("itemPopup", Popup), ("interact", Clip("chest")), ("puzzleBase1", puzzleBase));
        Interactable<PuzzleItem>("PuzzleItem", 9);
        Interactable<PuzzleBase2>("PuzzleBase2", 15, ("puzzleUI", PuzzleUI));
        for (int i = 0; i < 3; i++)
        {
            Fires[i] = Make("Fire" + (i + 1), 18 + (3 * i), 2);
            Fires[i].SetActive(false);
            Interactable<Switch>("Switch" + (i + 1), 18 + (3 * i),
                ("linkedObject", Fires[i]), ("switchSound", Clip("switch")), ("fireSound", Clip("fire")));
        }

        GameObject ghost = Make("Ghost", 27, 3);
        Add<Animator>(ghost);
        Add<Dead>(ghost, ("fire1", Fires[0]), ("fire2", Fires[1]), ("fire3", Fires[2]));
        Lamp = Add<Light2D>(Make("Lamp", 5, 3));
        Add<RandomIntensity>(Lamp.gameObject);

        Enemy = Make("Enemy", -4, -8);
        Add<Rigidbody2D>(Enemy);
        Add<PlayerDetected>(Add<PolygonCollider2D>(Make("Vision", -4, -8, Enemy), ("radius", 4f)).gameObject);
        EnemyLight = Add<Light2D>(Make("EnemyLight", -4, -8, Enemy), ("intensity", 0.001f));
        Add<EnemyLightControl>(EnemyLight.gameObject);
        var waypoints = new List<Transform> { Make("Waypoint1", -4, -8).transform, Make("Waypoint2", 4, -8).transform };
        Add<EnemyController>(Enemy, ("waypoints", waypoints), ("soundJumpscare", Clip("jumpscare")));

        Camera = Make("Main Camera", 0, 0);
        Camera.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(Camera);
        Add<CamFollower>(Camera, ("target", player.transform));
    }

    // holds the keys for that many frames, then lets go of them for one
    public void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        KeyCode[] keys = words.Length == 0 || words[0] == "-" ? Array.Empty<KeyCode>() : words[0].Split('+').Select(Enum.Parse<KeyCode>).ToArray();
        for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0 && !Engine.quit; i--)
        {
            Engine.Frame(keys);
        }

        if (!Engine.quit)
        {
            Engine.Frame();
        }
    }

    public string Status() =>
        $"t={Time.time:F2} player={Player.transform.position} stamina={StaminaBar.value:F2} power={PowerBar.value:F2} " +
        $"light={Flashlight.pointLightOuterAngle:F0}/{Flashlight.pointLightInnerAngle:F0}deg " +
        $"r={Flashlight.pointLightOuterRadius:F2}/{Flashlight.pointLightInnerRadius:F2} pieces={Player.puzzlePieces} " +
        $"text=\"{PuzzleText.text.Replace("\n", " ")}\" popup={Popup.activeSelf} puzzleUI={PuzzleUI.activeSelf} " +
        $"fires={Fires.Count(f => f.activeSelf)} enemy={Enemy.transform.position} camera={Camera.transform.position}";

    private static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y);
        return g;
    }

    private static AudioClip Clip(string name) => new() { name = name };

    // adds a script and fills its serialized fields, as the scene would
    private static T Add<T>(GameObject g, params (string field, object value)[] fields) where T : Component
    {
        T component = g.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }

        return component;
    }

    // an interactable on the row: tagged, with a trigger, a sprite and the prompt's feedback
    private static T Interactable<T>(string name, float x, params (string, object)[] fields) where T : Interactable
    {
        GameObject g = Make(name, x);
        g.tag = "Interactable";
        Add<Collider2D>(g);
        Add<MMFeedbacks>(g);
        Add<SpriteRenderer>(g).sprite = new Sprite { name = name + " sprite" };
        return Add<T>(g, fields);
    }
}
