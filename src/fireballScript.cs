using UnityEngine;

/// <summary>
/// Minion summoned by the boss that chases the player and is destroyed on contact.
/// </summary>
public class fireballScript : MonoBehaviour
{

	[Header ("Fireball Stats")]
	[Range (1, 2)]
	public float health;
	public float speed;
    private Vector2 knockBack;

	[Space(30)]
	[Header ("Movement")]
	public float moveX;
	public float moveY;
	private float moveVertical;
	private float moveHorizontal;
	private float playerPosX;
	private float playerPosY;
	private Vector2 moveDirection;
	private Vector2 vel;
	private bool wasPaused; //whether the last step was paused

	[Space(30)]
	[Header ("Game Objects")]
	public GameObject fireball;
	public GameObject player;

	[Space(30)]
	[Header ("Components")]
	public playerController playerController;
	public weaponScript weaponScript;
	public mapCreator mapCreator;
	private SpriteRenderer sr;
	private Rigidbody2D rb;

	//This portion is similar to the basic enemy script.
	//It is a simple AI that will follow the player and fight the player by colliding into him
	private void Start ()
	{
		rb = GetComponent<Rigidbody2D> ();
		sr = GetComponent<SpriteRenderer> ();
		player = GameObject.Find ("Player(Clone)");
		playerController = player.GetComponent<playerController> ();
        GameObject gm = GameObject.Find("gameManager");
        mapCreator = gm.GetComponent<mapCreator>();

		Transform weapon = player.transform.Find ("Weapon");
		weaponScript = weapon.GetComponent<weaponScript> ();

		speed = 2.5f;
		// Health scales with difficulty, so difficulty 1, 2 or 3 gives 2, 4 or 6.
		health = 2 * mapCreator.difficulty;
		health = Mathf.RoundToInt (health);
	}

	private void FixedUpdate ()
	{
		//clamps object inside map
		transform.position = new Vector2 (Mathf.Clamp (transform.position.x, 0.8f, (mapCreator.size - (0.2f * mapCreator.size)) - 1.6f), Mathf.Clamp (transform.position.y, 0.8f, (mapCreator.size - (0.2f * mapCreator.size)) - 1.6f));

		if (playerController.pause == false) {
			if (wasPaused) {
				// Restores the velocity saved while paused, then clears the saved value.
				rb.velocity = vel;
				vel = new Vector2 (0f, 0f);
				wasPaused = false;
			}

			if (mapCreator.doingSetup == false) {
				//Dies if health is 0 - player is rewarded 5 points.
				if (health <= 0) {
					playerController.score = playerController.score + 5;
					// Destroy only takes effect at the end of the frame, so the script stops here
					// to count the kill once.
					Destroy (fireball);
					enabled = false;
				}

				//Simple AI - enemy will follow the player if player is in range
				playerPosX = player.transform.position.x;
				playerPosY = player.transform.position.y;
				// Chase range is 31 units on each axis around the player.
				if (transform.position.x <= playerPosX + 1f + 30 && transform.position.x >= playerPosX - 1f - 30) {
					if (transform.position.y <= playerPosY + 1f + 30 && transform.position.y >= playerPosY - 1f - 30) {
						if (transform.position.x < playerPosX) {
							moveX = 1; 
						} else if (transform.position.x > playerPosX) {
							moveX = -1;
						} else {
							moveX = 0;
						}
						if (transform.position.y < playerPosY) {
							moveY = 1;
						} else if (transform.position.y > playerPosY) {
							moveY = -1;
						} else {
							moveY = 0;
						}
						
						moveVertical = moveY;
						moveHorizontal = moveX;
						if (moveHorizontal > 0) {
							sr.flipX = false;
						} else if (moveHorizontal < 0) {
							sr.flipX = true;
						}
						// Moves one unit step per axis toward the player, so diagonal moves are
						// faster than straight ones.
						transform.Translate (new Vector2 (moveHorizontal, moveVertical) * speed * Time.deltaTime);
					}
				}
			}
		} else {
			//Pause portion of the script.
			if (wasPaused == false) { //saved on the first paused step only, before it is zeroed
				vel = rb.velocity;
				wasPaused = true;
			}
			rb.velocity = new Vector2 (0f, 0f);
		}
	}

	private void OnTriggerEnter2D (Collider2D other)
	{
		//If collides with sword - lose health by 1.
		if (other.CompareTag ("sword") && weaponScript.swing == true) {
			if(weaponScript.bigSword == true){
				// The big sword takes 2 health per hit instead of 1.
				health = health - 2;
			} else {
				health--;
			}
            knockBack = new Vector2(transform.position.x - other.transform.position.x, transform.position.y
                - other.transform.position.y);
            // Uses a force four times the boss's, so fireballs are pushed back much further.
            rb.AddForce(Vector2.MoveTowards(transform.position, knockBack, 100) * 200);
		}
	}

	//If player touches fireball - destroy.
	private void OnCollisionEnter2D (Collision2D coll)
	{
        // Touching the player removes the fireball without adding any score.
        if (coll.gameObject.tag == "Player")
        {
            Destroy(fireball);
        }
	}
}
