using UnityEngine;

public class sesak : MonoBehaviour
{
    AudioSource P_run;
    // Start is called before the first frame update
    void Start()
    {
        P_run = GameObject.Find("S_EnemyFollow").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        // Chase audio starts when an enemy enters. Any collider leaving disables it.
        if (other.gameObject.tag == "enemy")
        {
            P_run.enabled = true;
            P_run.Play();
        }
          
    }
        void OnTriggerExit(Collider other)
        {
            P_run.enabled = false;
        }
}
