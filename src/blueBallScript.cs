using UnityEngine;

/// <summary>
/// Pickup that makes the player spectral for a time set by difficulty, shrinking the blue bar each
/// second.
/// </summary>
public class blueBallScript : MonoBehaviour
{
	public playerController playerController;
	public mapCreator mapCreator;
	public BoxCollider2D bc2d;
	public GameObject blueBall;
	public GameObject player;
	private float x;

	private void Start()
	{
		player = GameObject.Find ("Player(Clone)");
		playerController = player.GetComponent<playerController> ();
		bc2d = player.GetComponent<BoxCollider2D> ();

		GameObject gm = GameObject.Find ("gameManager");
		mapCreator = gm.GetComponent<mapCreator> ();
		// Ability length in seconds. With difficulty 1, 2 or 3 it is 10, 5 or about 3.3 seconds.
		x = 10f / mapCreator.difficulty;
	}

	//Called when player touches the ball
	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("Player")) {
			playerController.spectral = true; //enables ability to walk through walls
			playerController.blueBar.SetActive(true); //enables the blue bar
			// Turns off the player's own box collider, which is what lets the player move through
			// walls.
			bc2d.enabled = false; //disables collider
			// Only the model is hidden so this script keeps running for the timed calls below.
			blueBall.SetActive (false); //disables model
			InvokeRepeating ("sec", 0f, 1f); //decreases the blue bar every second
			// Runs once after x seconds, x having been read before sec starts lowering it.
			Invoke ("done", x); //destroys the ball once the ability finishes
		}
	}

	//Called when the ability is finished. Destroys the ball and re-enables the collider.
    //Disables the blue bar and ability to walk through walls.
	private void done()
	{
		bc2d.enabled = true;
		playerController.blueBar.SetActive (false);
		playerController.spectral = false;
		// Destroying the ball also ends the repeating sec call started on pickup.
		Destroy (blueBall);
	}

	//Called every second. Decreases the size of the blue bar every second.
	private void sec()
	{
		// Bar width is a third of the seconds left, so 10 seconds starts at about 3.3 and shrinks
		// by a third each tick.
		playerController.blueBar.transform.localScale = new Vector3 (x / 3, 0.15f, 0);
		x--;
	}
}
