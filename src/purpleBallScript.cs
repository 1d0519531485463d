using UnityEngine;

public class purpleBallScript : MonoBehaviour
{

    //game objects
    public playerController playerController;
    public mapCreator mapCreator;
    public weaponScript weaponScript;
    public GameObject purpleBall;
    public Transform weapon;

    public bool bigSword;

    private float x; //time weapon power up is active

    // Use this for initialization
    void Start()
    {
        //initialize game objects
        GameObject p = GameObject.Find("Player(Clone)");
        playerController = p.GetComponent<playerController>();
        weapon = p.transform.Find("Weapon");
        weaponScript = weapon.GetComponent<weaponScript>();
        GameObject gM = GameObject.Find("gameManager");
        mapCreator = gM.GetComponent<mapCreator>();

        // Power-up length shrinks with difficulty; difficulty is a float, so 10 / 1.5 gives about
        // 6.7 seconds.
        x = 10 / mapCreator.difficulty; //change time in relation to difficulty
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerController.purpleBar.SetActive(true); //show power up time bar

            weaponScript.bigSword = true; //change into powered up sword
            weapon.transform.localScale = new Vector3(2, 2, 2); //also make it appear bigger
            bigSword = true;

            purpleBall.SetActive(false);

            // sec ticks every second to shrink the bar, and done ends the effect after x seconds.
            InvokeRepeating("sec", 0, 1);
            Invoke("done", x);
        }
    }

    void done()
    {
        weaponScript.bigSword = false; //change back to regular sword
        weapon.transform.localScale = new Vector3(1, 1, 1);
        playerController.purpleBar.SetActive(false);
        Destroy(purpleBall);
    }

    void sec()
    {
        // x counts down in sec, so the bar width falls from x / 3.
        playerController.purpleBar.transform.localScale = new Vector3(x/3, 0.15f, 0); //changes time display with time left
        x = x - 1;
    }

}
