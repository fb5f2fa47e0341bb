/*
 * Builds a small game scene from code, then plays it the way a host would and prints what each
 * step changes. BuildScene first calls SceneManager.LoadScene, which here empties the global
 * object list and pending coroutines. It then creates named objects and sets the fields their
 * components read; each AddComponent runs that component's Awake at once, before the fields after
 * it are assigned. Main finds those objects by name and alternates messages, button clicks, and
 * field and axis changes with Engine.RunFrames, which advances Time.time by 0.02 s a frame.
 */
using System;
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;

/// <summary>
/// Plays the host's part that Unity plays in the game: builds the scene, then drives frames, input,
/// triggers and buttons as a player would.
/// </summary>
public static class Program
{
    /// <summary>
    /// Loads the scene "Game" and makes its objects, with their inspector fields set, in an order that lets
    /// each Awake find what it looks up by name.
    /// </summary>
    public static void BuildScene()
    {
        // Must come first: LoadScene clears every object made so far, so anything created above it
        // would be gone from GameObject.Find.
        SceneManager.LoadScene("Game");
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Collider>();
        player.AddComponent<Animator>();
        player.AddComponent<vThirdPersonController>();
        // AddComponent sends Awake before the next lines assign T_Key and Finish, so only Start
        // and later calls see them.
        var manage = player.AddComponent<PlayerManage>();
        manage.T_Key = new GameObject("T_Key").AddComponent<Text>();
        manage.Finish = new GameObject("Finish");
        // Inactive, so GameObject.Find cannot return it; Main and the tests reach it through
        // manage.Finish and read its activeSelf.
        manage.Finish.SetActive(false);
        // Main and the tests pass this collider with every trigger message, as the player
        // arriving.
        new GameObject("FrontCheck") { tag = "FrontCheck" }.AddComponent<Collider>();

        // These are reached only by name, so each name must match what Main and the tests pass to
        // GameObject.Find.
        new GameObject("Language").AddComponent<Bhs>();
        new GameObject("Notification").AddComponent<Text>();
        new GameObject("Interact").AddComponent<Button>();
        new GameObject("S_DOOR").AddComponent<AudioSource>();
        new GameObject("S_EnemyFollow").AddComponent<AudioSource>();
        // Three cases of Gerbang: a keyed door, a keyless door, and a keyed gate with Open1time
        // set on the component that AddDoor returns.
        AddDoor("Door", useKey: true, isGerbang: false);
        AddDoor("Unlocked door", useKey: false, isGerbang: false);
        AddDoor("Gate", useKey: true, isGerbang: true).Open1time = true;

        var camera = new GameObject("Camera");
        camera.AddComponent<Animator>();
        camera.AddComponent<LensAberrations>();
        camera.AddComponent<Rigidbody>();
        camera.AddComponent<MouseOrbitDemo>().target = player.transform;

        var zombie = new GameObject("Zombie") { tag = "enemy" };
        zombie.transform.position = new Vector3(20, 0, 0);
        zombie.AddComponent<Collider>();
        zombie.AddComponent<NavMeshAgent>();
        zombie.AddComponent<Animator>();
        zombie.AddComponent<AudioSource>();
        var follow = zombie.AddComponent<ZombieFollow>();
        follow.targetPlayer = player.transform;
        follow.targetCamera = camera.transform;
        follow.Camera = camera;
        follow.S_ZombieAttack = new GameObject("S_ZombieAttack").AddComponent<AudioSource>();
        follow.Die = new GameObject("Die");
        follow.Die.SetActive(false);
        // Main later puts the player 100, 4 and 1 units from the zombie: beyond 5, between 1.5 and
        // 5, and within 1.5.
        follow.distancefollow = 5;
        follow.distanceattack = 1.5f;
        follow.stopingDistance = 0.2f;
        // Each point becomes its own GameObject named Point, and the array order is the order in
        // which the tests expect the patrol to visit them.
        follow.points = new[] { new Vector3(20, 0, 2), new Vector3(22, 0, 2), new Vector3(22, 0, 0) }
            .Select(p => { var point = new GameObject("Point").transform; point.position = p; return point; }).ToArray();

        var lamp = new GameObject("Lamp");
        // The lamp's animator and audio start disabled; the tests expect them to switch on only
        // when the lamp is triggered.
        lamp.AddComponent<Animator>().enabled = false;
        lamp.AddComponent<AudioSource>().enabled = false;
        lamp.AddComponent<lampu>();
        new GameObject("Sesak").AddComponent<sesak>();
    }

    /// <summary>
    /// Gerbang's Awake runs inside AddComponent, before useKey and isGerbang are set, so only Start
    /// sees their final values; the component is returned so that callers can set more fields.
    /// </summary>
    static Gerbang AddDoor(string name, bool useKey, bool isGerbang)
    {
        var door = new GameObject(name);
        door.AddComponent<Animator>().enabled = false;
        door.AddComponent<AudioSource>();
        var gerbang = door.AddComponent<Gerbang>();
        gerbang.useKey = useKey;
        gerbang.isGerbang = isGerbang;
        return gerbang;
    }

    public static void Main()
    {
        BuildScene();
        var player = GameObject.Find("Player");
        var manage = player.GetComponent<PlayerManage>();
        var frontCheck = GameObject.Find("FrontCheck").GetComponent<Collider>();
        var notice = GameObject.Find("Notification").GetComponent<Text>();
        void Show(string what) => Console.WriteLine($"{what}: notice \"{notice.text}\"");
        // With the default of 0 frames, the state is printed straight after the message, before
        // any Update has run.
        void Trigger(GameObject door, string message, int frames = 0)
        {
            door.SendMessage(message, frontCheck);
            Engine.RunFrames(frames);
            Show($"{message} at {door.name}, {frames} frames on: animating {door.GetComponent<Animator>().enabled}, its audio enabled {door.GetComponent<AudioSource>().enabled}");
        }
        void Interact(GameObject door)
        {
            GameObject.Find("Interact").GetComponent<Button>().onClick.Invoke();
            // 200 frames at 0.02 s each are the 4 s that the printed line reports.
            Engine.RunFrames(200);
            Show($"Interact, keys: {manage.Kunci}, 4 s on: {door.name} at {door.transform.eulerAngles.y:0} degrees, animating {door.GetComponent<Animator>().enabled}");
        }
        manage.Kunci = 0;
        Engine.RunFrames();

        var door = GameObject.Find("Door");
        Trigger(door, "OnTriggerEnter");
        // The locked door is tried with no key, then twice with one key, so the second and third
        // clicks show it opening and then turning back.
        Interact(door);
        manage.Kunci = 1;
        Interact(door);
        Interact(door);
        Trigger(door, "OnTriggerExit");
        var unlocked = GameObject.Find("Unlocked door");
        Trigger(unlocked, "OnTriggerEnter");
        Interact(unlocked);
        Interact(unlocked);
        Trigger(unlocked, "OnTriggerExit");
        var gate = GameObject.Find("Gate");
        Trigger(gate, "OnTriggerEnter");
        Interact(gate);
        Trigger(gate, "OnTriggerExit", 60);
        Interact(unlocked);

        var camera = GameObject.Find("Camera").transform;
        // Axis values stay set until they are changed, so every GetAxis call during the 20 frames
        // reads the same movement.
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", -2);
        Engine.RunFrames(20);
        Console.WriteLine($"Mouse moved: camera at {camera.position}, angles {camera.eulerAngles}, {Vector3.Distance(camera.position, player.transform.position):0.0} from the player");

        manage.boneka = 10;
        Engine.RunFrames();
        Console.WriteLine($"Dolls: {manage.T_Key.text}, Finish shown: {manage.Finish.activeSelf}");

        var zombie = GameObject.Find("Zombie");
        var follow = zombie.GetComponent<ZombieFollow>();
        foreach (var gap in new[] { 100, 4, 1 })
        {
            // The offset is measured from where the zombie is now, since it moves between rounds.
            player.transform.position = zombie.transform.position + new Vector3(gap, 0, 0);
            // The far case runs 1000 frames, 20 s, leaving the zombie to patrol; the near cases
            // are read after two frames.
            Engine.RunFrames(gap == 100 ? 1000 : 2);
            Console.WriteLine($"Player {gap} from the zombie: it heads for {zombie.GetComponent<NavMeshAgent>().destination}, b_FollowPlayer {zombie.GetComponent<Animator>().GetBool("b_FollowPlayer")}, Die shown {follow.Die.activeSelf}, movement locked {player.GetComponent<vThirdPersonController>().lockMovement}");
        }

        var lamp = GameObject.Find("Lamp");
        foreach (var message in new[] { "OnTriggerEnter", "OnTriggerExit" })
        {
            // Sesak gets the zombie's collider and the lamp gets the front check, the colliders
            // that each reacts to in the tests.
            GameObject.Find("Sesak").SendMessage(message, zombie.GetComponent<Collider>());
            lamp.SendMessage(message, frontCheck);
            Console.WriteLine($"{message}: chase audio enabled {GameObject.Find("S_EnemyFollow").GetComponent<AudioSource>().enabled}, lamp flickering {lamp.GetComponent<Animator>().enabled}");
        }

        Application.quitting += () => Console.WriteLine("Exit: the application quits");
        // retry empties the object list, but manage is still held here, so exitgame can be called
        // on it afterwards; the quitting handler is added first so that the exit prints.
        manage.retry();
        Console.WriteLine($"Retry: scene \"{SceneManager.GetSceneAt(0).name}\" loaded again");
        manage.exitgame();
    }
}
