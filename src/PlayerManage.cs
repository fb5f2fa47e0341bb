/*
 * Each frame it shows the collected count out of 10, plays the death animation and locks movement
 * when Bo_Die is set, and activates Finish once the count reaches 10; public retry and exitgame
 * reload the scene or quit.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerManage : MonoBehaviour
{
    Animator pAnimator;
    protected vThirdPersonController cc;

    [Header("Reference Object")]
    public Text T_Key;
    public GameObject Finish;

    [Header("GAME SET")]
    public bool Bo_Die;
    public int Kunci = 1;

    public int boneka = 0;
    // Start is called before the first frame update
    void Start()
    {
        pAnimator = GetComponent<Animator>();
        cc = GetComponent<vThirdPersonController>();

    }

    // Update is called once per frame
    void Update()
    {
        T_Key.text = boneka.ToString() + "/10";

        // Bo_Die is cleared after firing, so each request sets the Die trigger only once.
        if (Bo_Die)
        {
            cc.lockMovement = true;
            pAnimator.SetTrigger("Die");
            Bo_Die = false;
        }

        if (boneka >= 10)
        {
            Finish.SetActive(true);
        }
    }

    public void retry()
    {
        // Reloads the first currently loaded scene by its name.
        SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
    }

    public void exitgame()
    {
        Application.Quit();
    }
}
