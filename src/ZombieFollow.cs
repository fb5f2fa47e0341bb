/*
 * Walks a NavMeshAgent around the points array in a loop, switches to chasing the player within
 * distancefollow, and within distanceattack plays the attack, shows the Die object and sets the
 * player's Bo_Die flag. Each Update runs the chase test first, then moves on to the next waypoint
 * once the agent is nearly at its destination.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Events;

public class ZombieFollow : MonoBehaviour
{
    NavMeshAgent myAgent;
    Animator myAnimator;
    public Transform targetPlayer;
    public Transform targetCamera;
    public GameObject Camera;
    public float distanceFromTarget;
    public float distanceattack;
    public float distancefollow;
    public float walkRadius;
    public Vector3 randomDirection;
    public AudioSource S_ZombieAttack;
    public GameObject Die;
    AudioSource myAudio;

    public Transform[] points;
    private int destPoint;
    public float stopingDistance = 2.5f;


    // Use this for initialization
    void Start()
    {
        myAgent = GetComponent<NavMeshAgent>();
        myAnimator = GetComponent<Animator>();
        myAudio = GetComponent<AudioSource>();
        myAudio.Play();

        myAgent.stoppingDistance = stopingDistance;
        // Without braking, the agent keeps its speed through each waypoint instead of slowing
        // before it, so the patrol reads as one continuous walk.
        myAgent.autoBraking = false;
        GotoNextPoint();
    }

    PlayerManage playermanage;
    void Awake()
    {
        // Awake runs before Start, so this lookup is ready before the first Update uses it.
        playermanage = GameObject.Find("Player").GetComponent<PlayerManage>();

    }
    void Update()
    {
        kejartarget();
        // remainingDistance is not valid while a path is still being computed, so the pathPending
        // check keeps the agent from skipping ahead to the next waypoint too early.
        if (!myAgent.pathPending && myAgent.remainingDistance < 0.5f)
            GotoNextPoint();

    }

    void kejartarget()
    {
        distanceFromTarget = Vector3.Distance(targetPlayer.position, transform.position);

        if (distanceFromTarget <= distancefollow)
        {

            myAgent.speed = 0.5f;
            myAgent.angularSpeed = 50f;
            myAnimator.SetBool("b_FollowPlayer", true);
            myAgent.SetDestination(targetPlayer.position);
            // The camera's Animator stays on for as long as the player is within follow range. The
            // else branch turns it and the lens effect back off.
            Camera.GetComponent<Animator>().enabled = true;

            // The attack test is nested inside the follow test, so it only fires if distanceattack
            // is no greater than distancefollow. The shown Die screen makes it fire once.
            if (distanceFromTarget <= distanceattack && !Die.activeSelf)
            {
                myAudio.Pause();
                S_ZombieAttack.Play();
                Die.SetActive(true);
                myAgent.speed = 0.5f;
                myAgent.angularSpeed = 50f;
                myAgent.stoppingDistance = 1;
                myAnimator.SetTrigger("AttackPlayer");
                myAgent.SetDestination(targetCamera.position);
                playermanage.Bo_Die = true;
            }

        }
        else
        {
            Camera.GetComponent<Animator>().enabled = false;
            Camera.GetComponent<UnityStandardAssets.CinematicEffects.LensAberrations>().enabled = false;
            myAgent.speed = 0.5f;
            myAnimator.SetBool("b_FollowPlayer", false);
            myAgent.angularSpeed = 40f;
        }
    }

    /// <summary>
    /// Any trigger other than the player or its FrontCheck collider sends the agent on to the next
    /// waypoint.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag != "FrontCheck" && other.gameObject.tag != "Player")
        {
            GotoNextPoint();
        }
    }

    /// <summary>
    /// An empty array leaves the destination unchanged. Otherwise the index wraps around: with 3
    /// points and destPoint 2, the agent heads to points[2] and destPoint becomes 0.
    /// </summary>
    void GotoNextPoint()
    {
        if (points.Length == 0)
            return;
        myAgent.destination = points[destPoint].position;
        destPoint = (destPoint + 1) % points.Length;
    }


}
