/*
 * Grants the player a timed speed boost on contact: the ball hides itself, a once-a-second tick
 * shrinks the yellow bar, and a delayed call ends the boost and destroys the ball.
 */
using UnityEngine;

public class yellowBallScript : MonoBehaviour
{
    public GameObject yellowBall;
    public GameObject player;

    public playerController playerController;
    public mapCreator mapCreator;
    private float x;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player(Clone)");
        playerController = player.GetComponent<playerController>();
        GameObject gameManager = GameObject.Find("gameManager");
        mapCreator = gameManager.GetComponent<mapCreator>();
        // Boost length in seconds shrinks as difficulty grows; difficulty 2 gives 5 seconds.
        x = 10f/mapCreator.difficulty;

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            
            playerController.yellowBar.SetActive(true);
            playerController.speedboost = true;
            yellowBall.SetActive(false);
            InvokeRepeating("sec", 0f, 1f);
            // The delay takes x's value now, before any tick lowers it.
            Invoke("done", x);

        }
    }

    void done()
    {
        playerController.speedboost = false;
        playerController.yellowBar.SetActive(false);
        Destroy(yellowBall);
    }
    void sec()
    {
        // Bar width is a third of the remaining seconds, so 5 seconds gives about 1.67.
        playerController.yellowBar.transform.localScale = new Vector3(x/3, 0.15f, 0f);
        x--;

    }
}
