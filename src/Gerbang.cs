/*
 * Swings a door or starts a gate animation when the player's "FrontCheck" collider is inside this
 * trigger and the shared Interact button is pressed, optionally requiring a key counted in
 * PlayerManage.Kunci. Each press runs Open, which only raises the open flag when the key rule
 * allows, then check, which consumes that flag to open, close or animate, and writes a Bhs message
 * to the Notification text. Update then eases the local Y rotation toward the open or closed angle
 * chosen by lagiOpen. The flags open and lagiOpen are shared by all three steps, so Open must run
 * before check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Crosshair))]
[RequireComponent(typeof(Outline))]

public class Gerbang : MonoBehaviour
{
    private PlayerManage playermanage;
    private Bhs bhs;
    Animator anim;
    AudioSource au;
    public bool open;
    float smooth = 2.0f;
    [Header("Set")]
    public bool useKey = false;
    public bool Open1time = false;
    public bool isGerbang = false;
    /// <summary>
    /// True while a swinging door is open. Update reads it each frame, and check uses it to choose
    /// between opening and closing.
    /// </summary>
    public bool lagiOpen = false;
    [Header("Reference Object")]
    Text T_Notif;
    Quaternion DoorOpen;
    Quaternion DoorClosed;
    Quaternion oldRotation;
    float defaultRotationAngle;
    Button B_interact;
    public float doorOpenAngle;
    public bool onTrigger;
    AudioSource sound_door;

    void Start()
    {
        T_Notif.text = string.Empty;
        
        defaultRotationAngle = transform.localEulerAngles.y; // Save rotation Y axis door.
        // The open target is 90 degrees less than the starting yaw. For example, a door placed at
        // Y = 180 swings toward 90.
        doorOpenAngle = transform.localEulerAngles.y - 90.0f;
    }

    void Awake()
    {
        // Every instance adds its own listener to the one shared button. The onTrigger test in
        // interact keeps doors the player is not standing at from reacting.
        B_interact = GameObject.Find("Interact").GetComponent<Button>();
        B_interact.onClick.AddListener(interact);
        playermanage = GameObject.Find("Player").GetComponent<PlayerManage>();
        bhs = GameObject.Find("Language").GetComponent<Bhs>();
        T_Notif = GameObject.Find("Notification").GetComponent<Text>();

        anim = GetComponent<Animator>();
        au = GetComponent<AudioSource>();
        oldRotation = transform.rotation;
        sound_door = GameObject.Find("S_DOOR").GetComponent<AudioSource>();
        
    }

    void Update()
    {
        

        // Tilt Gerbang
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,
                                                 Mathf.LerpAngle(transform.localEulerAngles.y, lagiOpen ? doorOpenAngle : defaultRotationAngle, Time.deltaTime * smooth),
                                                 transform.localEulerAngles.z);
    }

    void interact()
    {
        if (onTrigger)
        {
            Open();
            check();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "FrontCheck")
            {
                // check runs here with open still false, so it can only refresh the notification:
                // n1 with no key, n4 when no key is needed, n5 if the door already stands open.
                check();
                onTrigger = true;
            }

        Debug.Log("Collider Enter Name Tag = " + other.gameObject.tag);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "FrontCheck")
        {
            T_Notif.text = string.Empty;
            onTrigger = false;
        }
    }

    public void Open()
    {
        
        // Neither Open nor check changes Kunci, so a single key keeps working for every keyed
        // door.
        if (playermanage.Kunci >= 1 && useKey)
            {
                open = true;
            }
            else if (useKey)
            {
                T_Notif.text = bhs.n3;
            }
            
            else
            {
                open = true;
            }
    }
    public void check()
    {
        
        // The branches are tried in order and only the first match acts. The two trailing ifs then
        // override the message, and n5 wins whenever the door ends up open.
        if (playermanage.Kunci == 0 && useKey)
            {
                T_Notif.text = bhs.n1;
            }
            else if (playermanage.Kunci >= 1 && open && useKey && lagiOpen == false)
            {
                // Gate paths never set lagiOpen, so Update keeps a gate's rotation at its default
                // angle and its motion comes from the Animator alone.
                if (isGerbang && Open1time)
                {
                    StartCoroutine(onetimeplay());

                }
                else if (isGerbang && !Open1time)
                {
                    sound_door.Play();
                    anim.enabled = true;
                }
                else
                {
                    sound_door.Play();
                    dooropen();
                    lagiOpen = true;
                }
                T_Notif.text = bhs.n2;
                open = false;

            }
            else if (useKey == false && open && lagiOpen == false)
            {
                if (isGerbang)
                {
                    StartCoroutine(onetimeplay());
                }
                else
                {
                    dooropen();
                    lagiOpen = true;
                }
                T_Notif.text = bhs.n4;
                sound_door.Play();

                // A gate's onetimeplay disables them itself once its five seconds are up.
                if (Open1time && !isGerbang)
                {
                    anim.enabled = false;
                    au.enabled = false;
                }
                open = false;
            }
            else if (Open1time == false && lagiOpen && open)
            {
                sound_door.Play();
                doorclose();
                lagiOpen = false;
                open = false;
            }
            if (useKey == false)
            {
                T_Notif.text = bhs.n4;
            }
            if (lagiOpen)
            {
                T_Notif.text = bhs.n5;
            }
    }
    /// <summary>
    /// Leaves the Animator running for five seconds, then switches it and this object's AudioSource
    /// off for good.
    /// </summary>
    IEnumerator onetimeplay()
    {
        sound_door.Play();
        anim.enabled = true;
        yield return new WaitForSeconds(5);
        anim.enabled = false;
        au.enabled = false;
    }
    void dooropen()
    {
    }

    void doorclose()
    {
    }
}
