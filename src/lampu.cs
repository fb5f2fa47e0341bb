using UnityEngine;

public class lampu : MonoBehaviour
{
    Animator myAnimator;
    AudioSource myAudio;
    // Start is called before the first frame update
    void Start()
    {
        myAnimator = GetComponent<Animator>();
        myAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// The flicker and sound start when the player or its FrontCheck enters.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "FrontCheck" || other.gameObject.tag == "Player")
        {
            myAnimator.enabled = true;
            myAudio.enabled = true;
            myAudio.Play();
        }
    }
        void OnTriggerExit(Collider other)
        {
            // Any collider leaving turns both off.
            myAnimator.enabled = false;
            myAudio.enabled = false;
        }
}
