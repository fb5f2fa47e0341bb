/*
 * Checks the game's behaviours with xUnit on the scene that Program.BuildScene makes, driving it
 * with messages, clicks and frames as Main does. xUnit creates a new JobTests for each test, so
 * the constructor rebuilds the scene, looks up the pieces the tests share, and runs one frame so
 * that every Start has run before any assertion. LoadScene empties objects and coroutines, but
 * Time.time and the Input axes are static and are not reset, so they carry from one test into the
 * next.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;
using Xunit;

// The stand-in engine's scene and time are global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of JOBS.md, on the example's scene, driven as the host drives them.</summary>
public class JobTests
{
    readonly PlayerManage player;
    readonly Collider frontCheck;
    readonly Text notice;
    readonly Bhs bhs;

    public JobTests()
    {
        Program.BuildScene();
        frontCheck = Get<Collider>("FrontCheck");
        notice = Get<Text>("Notification");
        bhs = Get<Bhs>("Language");
        player = Get<PlayerManage>("Player");
        Engine.RunFrames();
    }

    /// <summary>
    /// Gives null when no active object has that name, rather than throwing.
    /// </summary>
    static T Get<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();

    /// <summary>
    /// The default 200 frames at 0.02 s are 4 s of play after the click.
    /// </summary>
    static void Interact(int frames = 200)
    {
        Get<Button>("Interact").onClick.Invoke();
        Engine.RunFrames(frames);
    }

    /// <summary>
    /// Sends the enter message with the front check collider, as the player reaching the door, and
    /// returns that door's Gerbang.
    /// </summary>
    Gerbang Approach(string name)
    {
        GameObject.Find(name).SendMessage("OnTriggerEnter", frontCheck);
        return Get<Gerbang>(name);
    }

    [Fact]
    public void LockedDoorOpensWithAKeyAndTurnsBack()
    {
        player.Kunci = 0;
        var door = Approach("Door");
        Assert.Equal(bhs.n1, notice.text);
        Interact();
        Assert.Equal(bhs.n1, notice.text);
        Assert.Equal(0, door.transform.eulerAngles.y);
        player.Kunci = 1;
        Interact();
        Assert.True(Get<AudioSource>("S_DOOR").isPlaying);
        Assert.Equal(bhs.n5, notice.text);
        Assert.Equal(270, door.transform.eulerAngles.y, 0.5f);
        Interact();
        // eulerAngles wraps with Repeat, so a door turned back to just under 0, say -0.2, reads
        // 359.8, which this range expects.
        Assert.InRange(door.transform.eulerAngles.y, 359.5f, 360);
        Assert.Equal(1, player.Kunci);
    }

    [Fact]
    public void UnlockedDoorOpensAndCloses()
    {
        var door = Approach("Unlocked door");
        Assert.Equal(bhs.n4, notice.text);
        Interact();
        Assert.Equal(bhs.n5, notice.text);
        Assert.Equal(270, door.transform.eulerAngles.y, 0.5f);
        Interact();
        Assert.Equal(bhs.n4, notice.text);
        Assert.False(door.lagiOpen);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void GateAnimatesForFiveSeconds(bool useKey)
    {
        var gate = Approach("Gate");
        gate.useKey = useKey;
        // 240 frames are 4.8 s and the next 20 bring the total to 5.2 s, so the five seconds in
        // the test name end between the two checks.
        Interact(240);
        Assert.True(Get<AudioSource>("S_DOOR").isPlaying);
        Assert.True(gate.GetComponent<Animator>().enabled);
        Engine.RunFrames(20);
        Assert.False(gate.GetComponent<Animator>().enabled);
        Assert.False(gate.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void LeavingADoorClearsTheNoticeAndDisarmsIt()
    {
        var door = Approach("Door");
        door.gameObject.SendMessage("OnTriggerExit", frontCheck);
        // Leaving is expected to clear the notice to an empty string and to leave a later click
        // without effect.
        Assert.Equal("", notice.text);
        Interact();
        Assert.Equal("", notice.text);
        Assert.False(door.lagiOpen);
    }

    [Fact]
    public void CameraOrbitsTheTargetWithinTheLimits()
    {
        var camera = Get<MouseOrbitDemo>("Camera");
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", -5);
        Engine.RunFrames(10);
        // Vector3 defines no equality of its own, so the angles are compared field by field with
        // exact float values.
        Assert.Equal(new Vector3(90, 50, 0), camera.transform.eulerAngles);
        // The point that lies distance ahead along the camera's facing must land on the player,
        // within 0.001.
        var ahead = camera.transform.position + camera.transform.rotation * new Vector3(0, 0, camera.distance);
        Assert.Equal(0, Vector3.Distance(ahead, player.transform.position), 0.001f);
        Assert.True(camera.GetComponent<Rigidbody>().freezeRotation);
    }

    [Fact]
    public void TenDollsShowTheFinish()
    {
        // With 9 dolls the counter reads 9/10 and Finish stays hidden; the 10th doll shows it
        // after one frame.
        player.boneka = 9;
        Engine.RunFrames();
        Assert.Equal("9/10", player.T_Key.text);
        Assert.False(player.Finish.activeSelf);
        player.boneka = 10;
        Engine.RunFrames();
        Assert.True(player.Finish.activeSelf);
    }

    [Fact]
    public void DeathLocksMovementAndSetsDieOnce()
    {
        player.Bo_Die = true;
        Engine.RunFrames();
        Assert.True(player.GetComponent<vThirdPersonController>().lockMovement);
        Assert.True(player.GetComponent<Animator>().GetBool("Die"));
        Assert.False(player.Bo_Die);
    }

    [Fact]
    public void RetryReloadsTheSceneAndExitQuits()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        player.retry();
        Assert.Equal("Game", SceneManager.GetSceneAt(0).name);
        // LoadScene emptied the object list and nothing rebuilt it, so no Player is found, while
        // player still refers to the old component for exitgame.
        Assert.Null(GameObject.Find("Player"));
        player.exitgame();
        Assert.True(quit);
    }

    [Fact]
    public void ZombiePatrolsThePointsInOrderAndWraps()
    {
        var zombie = Get<ZombieFollow>("Zombie");
        var agent = zombie.GetComponent<NavMeshAgent>();
        Assert.Equal(zombie.points[0].position, agent.destination);
        // At the agent's 3.5 units a second, 200 frames cover 14 units, far more than the 2 from
        // the start (20,0,0) to points[0] at (20,0,2).
        Engine.RunFrames(200);
        Assert.Equal(zombie.points[1].position, agent.destination);
        // The front check does not move the patrol on; two hits by another collider step from
        // points[1] to points[2] and then wrap to points[0] of three.
        zombie.gameObject.SendMessage("OnTriggerEnter", frontCheck);
        Assert.Equal(zombie.points[1].position, agent.destination);
        var wall = new GameObject("Wall").AddComponent<Collider>();
        zombie.gameObject.SendMessage("OnTriggerEnter", wall);
        zombie.gameObject.SendMessage("OnTriggerEnter", wall);
        Assert.Equal(zombie.points[0].position, agent.destination);
    }

    [Fact]
    public void ZombieChasesAndKillsThePlayerInRange()
    {
        var zombie = Get<ZombieFollow>("Zombie");
        var animator = zombie.GetComponent<Animator>();
        // Gaps of 4, 1 and 9 fall inside distancefollow 5, inside distanceattack 1.5, and outside
        // 5 again.
        player.transform.position = zombie.transform.position + new Vector3(4, 0, 0);
        Engine.RunFrames();
        Assert.True(animator.GetBool("b_FollowPlayer"));
        Assert.True(zombie.Camera.GetComponent<Animator>().enabled);
        Assert.False(zombie.Die.activeSelf);
        player.transform.position = zombie.transform.position + new Vector3(1, 0, 0);
        Engine.RunFrames(2);
        Assert.True(zombie.Die.activeSelf && animator.GetBool("AttackPlayer") && zombie.S_ZombieAttack.isPlaying);
        Assert.False(zombie.GetComponent<AudioSource>().isPlaying);
        Assert.True(player.GetComponent<vThirdPersonController>().lockMovement);
        Assert.False(player.Bo_Die);
        player.transform.position = zombie.transform.position + new Vector3(9, 0, 0);
        Engine.RunFrames();
        Assert.False(animator.GetBool("b_FollowPlayer"));
        Assert.False(zombie.Camera.GetComponent<Animator>().enabled || zombie.Camera.GetComponent<LensAberrations>().enabled);
    }

    [Fact]
    public void LampFlickersWhileThePlayerPasses()
    {
        var lamp = GameObject.Find("Lamp");
        // The zombie's collider entering changes nothing; only the front check starts the flicker,
        // yet the zombie's collider leaving stops it.
        lamp.SendMessage("OnTriggerEnter", Get<Collider>("Zombie"));
        Assert.False(lamp.GetComponent<Animator>().enabled || lamp.GetComponent<AudioSource>().isPlaying);
        lamp.SendMessage("OnTriggerEnter", frontCheck);
        Assert.True(lamp.GetComponent<Animator>().enabled && lamp.GetComponent<AudioSource>().isPlaying);
        lamp.SendMessage("OnTriggerExit", Get<Collider>("Zombie"));
        Assert.False(lamp.GetComponent<Animator>().enabled || lamp.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void ChaseAudioPlaysWhileAnEnemyIsNear()
    {
        var chase = Get<AudioSource>("S_EnemyFollow");
        var sesak = GameObject.Find("Sesak");
        // This is the reverse of the lamp: the player's collider is ignored, the zombie's starts
        // the chase audio, and the front check leaving disables it.
        sesak.SendMessage("OnTriggerEnter", Get<Collider>("Player"));
        Assert.False(chase.isPlaying);
        sesak.SendMessage("OnTriggerEnter", Get<Collider>("Zombie"));
        Assert.True(chase.enabled && chase.isPlaying);
        sesak.SendMessage("OnTriggerExit", frontCheck);
        Assert.False(chase.enabled);
    }
}
