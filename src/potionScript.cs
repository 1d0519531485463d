/*
 * Potion pickup: Start finds the spawned player's controller, and when the player touches this, it
 * adds one potion and destroys the potion object.
 */
using UnityEngine;

public class potionScript : MonoBehaviour
{
    public GameObject potion;

    public playerController playerController;

    // Use this for initialization
    void Start()
    {
        GameObject p = GameObject.Find("Player(Clone)");
        playerController = p.GetComponent<playerController>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerController.potions = playerController.potions + 1;
            Destroy(potion);
        }
    }
        
}
