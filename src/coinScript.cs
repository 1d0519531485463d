using UnityEngine;

/// <summary>
/// Coin that adds 5 points and removes itself when the player touches it.
/// </summary>
public class coinScript : MonoBehaviour
{

	public playerController playerController;
	public GameObject coin;

	//Called when coin is instantiated
	private void Start()
	{
		GameObject player = GameObject.Find ("Player(Clone)"); //puts player script in a var
		playerController = player.GetComponent<playerController> ();
	}

	//Called when collider touches another collider
	private void OnTriggerEnter2D(Collider2D other)
	{
		//If player collides with coin, gives the player 5 extra points, and the coin disappears.
		if (other.CompareTag ("Player")) {
			// Each coin is worth 5 points, the same as a fireball kill.
			playerController.score = playerController.score + 5;
			Destroy (coin);
		}
	}
}
