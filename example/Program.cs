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
        SceneManager.LoadScene("Game");
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Collider>();
        player.AddComponent<Animator>();
        player.AddComponent<vThirdPersonController>();
        var manage = player.AddComponent<PlayerManage>();
        manage.T_Key = new GameObject("T_Key").AddComponent<Text>();
        manage.Finish = new GameObject("Finish");
        manage.Finish.SetActive(false);
        new GameObject("FrontCheck") { tag = "FrontCheck" }.AddComponent<Collider>();

        new GameObject("Language").AddComponent<Bhs>();
        new GameObject("Notification").AddComponent<Text>();
        new GameObject("Interact").AddComponent<Button>();
        new GameObject("S_DOOR").AddComponent<AudioSource>();
        new GameObject("S_EnemyFollow").AddComponent<AudioSource>();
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
        follow.distancefollow = 5;
        follow.distanceattack = 1.5f;
        follow.stopingDistance = 0.2f;
        follow.points = new[] { new Vector3(20, 0, 2), new Vector3(22, 0, 2), new Vector3(22, 0, 0) }
            .Select(p => { var point = new GameObject("Point").transform; point.position = p; return point; }).ToArray();

        var lamp = new GameObject("Lamp");
        lamp.AddComponent<Animator>().enabled = false;
        lamp.AddComponent<AudioSource>().enabled = false;
        lamp.AddComponent<lampu>();
        new GameObject("Sesak").AddComponent<sesak>();
    }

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
        var interact = GameObject.Find("Interact").GetComponent<Button>().onClick;
        manage.Kunci = 0;
        Engine.RunFrames();

        var door = GameObject.Find("Door");
        door.SendMessage("OnTriggerEnter", frontCheck);
        Console.WriteLine($"Locked door, no key: \"{notice.text}\"");
        interact.Invoke();
        Console.WriteLine($"Interact without a key: \"{notice.text}\", door at {door.transform.eulerAngles.y:0} degrees");
        manage.Kunci = 1;
        interact.Invoke();
        Engine.RunFrames(200);
        Console.WriteLine($"Interact with a key: \"{notice.text}\", door at {door.transform.eulerAngles.y:0} degrees");
        interact.Invoke();
        Engine.RunFrames(200);
        Console.WriteLine($"Interact again: door back at {door.transform.eulerAngles.y:0} degrees");
        door.SendMessage("OnTriggerExit", frontCheck);

        var unlocked = GameObject.Find("Unlocked door");
        unlocked.SendMessage("OnTriggerEnter", frontCheck);
        Console.WriteLine($"Unlocked door: \"{notice.text}\"");
        interact.Invoke();
        Console.WriteLine($"Interact: \"{notice.text}\"");
        interact.Invoke();
        Console.WriteLine($"Interact again: \"{notice.text}\", closed: {!unlocked.GetComponent<Gerbang>().lagiOpen}");
        unlocked.SendMessage("OnTriggerExit", frontCheck);

        var gate = GameObject.Find("Gate");
        gate.SendMessage("OnTriggerEnter", frontCheck);
        interact.Invoke();
        Console.WriteLine($"Gate: S_DOOR playing {GameObject.Find("S_DOOR").GetComponent<AudioSource>().isPlaying}, animating {gate.GetComponent<Animator>().enabled}");
        Engine.RunFrames(260);
        Console.WriteLine($"Gate 5.2 s later: animating {gate.GetComponent<Animator>().enabled}, audio enabled {gate.GetComponent<AudioSource>().enabled}");
        gate.SendMessage("OnTriggerExit", frontCheck);
        interact.Invoke();
        Console.WriteLine($"Away from the doors: notice \"{notice.text}\", door at {door.transform.eulerAngles.y:0} degrees");

        var camera = GameObject.Find("Camera").transform;
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", -2);
        Engine.RunFrames(20);
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 0);
        Console.WriteLine($"Camera at {camera.position}, angles {camera.eulerAngles}, {Vector3.Distance(camera.position, player.transform.position):0.0} from the player");

        manage.boneka = 10;
        Engine.RunFrames();
        Console.WriteLine($"Dolls: {manage.T_Key.text}, Finish shown: {manage.Finish.activeSelf}");

        var zombie = GameObject.Find("Zombie");
        var agent = zombie.GetComponent<NavMeshAgent>();
        Engine.RunFrames(1000);
        Console.WriteLine($"Zombie patrols: at {zombie.transform.position}, heading for {agent.destination}");
        player.transform.position = zombie.transform.position + new Vector3(4, 0, 0);
        Engine.RunFrames();
        Console.WriteLine($"Player near: b_FollowPlayer {zombie.GetComponent<Animator>().GetBool("b_FollowPlayer")}, heading for {agent.destination}");
        player.transform.position = zombie.transform.position + new Vector3(1, 0, 0);
        Engine.RunFrames(2);
        Console.WriteLine($"Player caught: Die shown {zombie.GetComponent<ZombieFollow>().Die.activeSelf}, movement locked {player.GetComponent<vThirdPersonController>().lockMovement}, Die trigger {player.GetComponent<Animator>().GetBool("Die")}");

        var chase = GameObject.Find("S_EnemyFollow").GetComponent<AudioSource>();
        var sesak = GameObject.Find("Sesak");
        sesak.SendMessage("OnTriggerEnter", zombie.GetComponent<Collider>());
        Console.WriteLine($"Enemy near: chase audio enabled {chase.enabled}, playing {chase.isPlaying}");
        sesak.SendMessage("OnTriggerExit", zombie.GetComponent<Collider>());
        Console.WriteLine($"Enemy gone: chase audio enabled {chase.enabled}");
        var lamp = GameObject.Find("Lamp");
        lamp.SendMessage("OnTriggerEnter", frontCheck);
        Console.WriteLine($"Lamp passed: flickering {lamp.GetComponent<Animator>().enabled}, sound {lamp.GetComponent<AudioSource>().isPlaying}");
        lamp.SendMessage("OnTriggerExit", frontCheck);
        Console.WriteLine($"Lamp left: flickering {lamp.GetComponent<Animator>().enabled}, sound enabled {lamp.GetComponent<AudioSource>().enabled}");

        Application.quitting += () => Console.WriteLine("Exit: the application quits");
        manage.retry();
        Console.WriteLine($"Retry: scene \"{SceneManager.GetSceneAt(0).name}\" loaded again");
        manage.exitgame();
    }
}
