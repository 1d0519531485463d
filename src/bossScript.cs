using UnityEngine;

/// <summary>
/// Boss that chases the player, moves two hands and picks a new attack whenever the last one has
/// finished.
/// </summary>
public class bossScript : MonoBehaviour
{
	[Header ("Boss Stats")]
	[Range (1, 60)]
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
	public GameObject skeleton; //minion type 1
	public GameObject fireball; //minion type 2
	public GameObject player; //player
	public GameObject LHand; //Boss's left hand, used to attack
	public GameObject RHand; //Boss's right hand, used to attack
	public GameObject boss; //this

	[Space(30)]
	[Header ("Components")]
	public playerController playerController;
	public weaponScript weaponScript;
	public mapCreator mapCreator;
	private SpriteRenderer sr;
	private Rigidbody2D rb;

	//Other
	private int attackNum;
	private bool attacking;

	//Called when boss is spawned
	private void Start ()
	{
		player = GameObject.Find ("Player(Clone)"); //puts player into game object
		Transform weapon = player.transform.Find ("Weapon"); //finds the player's weapon

		//Setting up game manager
		GameObject gm = GameObject.Find ("gameManager");
		playerController = player.GetComponent<playerController> ();
		mapCreator = gm.GetComponent<mapCreator> ();
		weaponScript = weapon.GetComponent<weaponScript> ();

		rb = GetComponent<Rigidbody2D> ();
		sr = GetComponent<SpriteRenderer> ();

		speed = 1;
		// Health scales with difficulty, so difficulty 1, 2 or 3 gives 40, 80 or 120.
		health = 40 * mapCreator.difficulty;
		health = Mathf.RoundToInt (health);
	}

	private void FixedUpdate ()
	{
		//clamps boss inside map
		transform.position = new Vector2 (Mathf.Clamp (transform.position.x, 0.8f, (mapCreator.size - (0.2f * mapCreator.size)) - 1.6f), Mathf.Clamp (transform.position.y, 0.8f, (mapCreator.size - (0.2f * mapCreator.size)) - 1.6f));
		// Copied every physics step so the player's boss health bar stays current.
		playerController.bossHealth = health;

		if (playerController.pause == false) {
			if (wasPaused) {
				// Restores the velocity saved while paused, then clears the saved value.
				rb.velocity = vel;
				vel = new Vector2 (0f, 0f);
				wasPaused = false;
			}

			//Will not do anything if map is being re-generated
			if (mapCreator.doingSetup == false) {

                //If boss's health reaches 0 boss is destroyed and player is rewarded 300 points
				if (health <= 0) {
					playerController.score = playerController.score + 300;
					playerController.bossHealthBar.SetActive (false);
					mapCreator.bossSpawned = false;
					playerController.win = true; //tells the game that it is a victorious level, thus more powerful enemies with spawn
					Destroy (boss); //this
					enabled = false; //Destroy waits for the frame's end: no more steps, rewards or attacks
					return;
				}

                //Simple enemy following AI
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
						transform.Translate (new Vector2 (moveHorizontal, moveVertical) * speed * Time.deltaTime);
					}
				}

				//Controls where left hand will go
				LHand.transform.position = new Vector2 (Mathf.Clamp (LHand.transform.position.x, 0.8f, (mapCreator.size - (0.2f * mapCreator.size)) - 1.6f), Mathf.Clamp (LHand.transform.position.y, 0.8f, (mapCreator.size - (0.2f * mapCreator.size)) - 1.6f));
				// Random.Range with ints excludes the upper bound, so each step is -1, 0 or 1.
				int hMoveL = Random.Range(-1, 2);
				int vMoveL = Random.Range (-1, 2);
				// Pulls the hand back once it drifts more than 1.5 units from the boss on either
				// axis.
				if (LHand.transform.position.x > transform.position.x + 1.5f) {
					hMoveL = -1;
				}
				if (LHand.transform.position.x < transform.position.x - 1.5f) {
					hMoveL = 1;
				}
				if (LHand.transform.position.y > transform.position.y + 1.5f) {
					vMoveL = -1;
				}
				if (LHand.transform.position.y < transform.position.y - 1.5f) {
					vMoveL = 1;
				}

				//20% chance to set hand TOWARDS the player
				int chanceL = Random.Range (0, 5);
				if (chanceL == 0) {
					if (LHand.transform.position.x <= playerPosX + 1f + 30 && LHand.transform.position.x >= playerPosX - 1f - 30) {
						if (LHand.transform.position.y <= playerPosY + 1f + 30 && LHand.transform.position.y >= playerPosY - 1f - 30) {
							if (LHand.transform.position.x < playerPosX) {
								hMoveL = 1; 
							} else if (LHand.transform.position.x > playerPosX) {
								hMoveL = -1;
							} else {
								hMoveL = 0;
							}
							if (LHand.transform.position.y < playerPosY) {
								vMoveL = 1;
							} else if (LHand.transform.position.y > playerPosY) {
								vMoveL = -1;
							} else {
								vMoveL = 0;
							}
						}
					}
				}

				//Sets the direction
				LHand.transform.Translate (new Vector2 (hMoveL, vMoveL) * speed * Time.deltaTime);



				//Controls where right hand will go
				RHand.transform.position = new Vector2 (Mathf.Clamp (RHand.transform.position.x, 0.8f, (mapCreator.size - (0.2f * mapCreator.size)) - 1.6f), Mathf.Clamp (RHand.transform.position.y, 0.8f, (mapCreator.size - (0.2f * mapCreator.size)) - 1.6f));
				int hMoveR = Random.Range(-1, 2);
				int vMoveR = Random.Range (-1, 2);
				if (RHand.transform.position.x > transform.position.x + 1.5f) {
					hMoveR = -1;
				}
				if (RHand.transform.position.x < transform.position.x - 1.5f) {
					hMoveR = 1;
				}
				if (RHand.transform.position.y > transform.position.y + 1.5f) {
					vMoveR = -1;
				}
				if (RHand.transform.position.y < transform.position.y - 1.5f) {
					vMoveR = 1;
				}

				//20% chance to set hand TOWARDS the player
				int chanceR = Random.Range (0, 5);
				if (chanceR == 0) {
					if (RHand.transform.position.x <= playerPosX + 1f + 30 && RHand.transform.position.x >= playerPosX - 1f - 30) {
						if (RHand.transform.position.y <= playerPosY + 1f + 30 && RHand.transform.position.y >= playerPosY - 1f - 30) {
							if (RHand.transform.position.x < playerPosX) {
								hMoveR = 1; 
							} else if (RHand.transform.position.x > playerPosX) {
								hMoveR = -1;
							} else {
								hMoveR = 0;
							}
							if (RHand.transform.position.y < playerPosY) {
								vMoveR = 1;
							} else if (RHand.transform.position.y > playerPosY) {
								vMoveR = -1;
                            } else {
                                vMoveR = 0;
                            }
						}
					}
				}

				//Sets the direction
				RHand.transform.Translate (new Vector2 (hMoveR, vMoveR) * speed * Time.deltaTime);
			}

			//Controls the attack of the boss. Number between 0-2 decides what will happen.
			if (attacking == false) {
				attackNum = Random.Range (0, 3);
				if (attackNum == 0) {
					attack (0);
				} else if (attackNum == 1) {
					attack (1);
				} else if (attackNum == 2) {
					attack (2);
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
		//If boss touches sword - lose health by 1.
		if (other.CompareTag ("sword") && weaponScript.swing == true) {
			if(weaponScript.bigSword == true){
				health = health - 2;
			} else {
				health--;
			}
			// Points from the sword to the boss, so the push is away from the hit.
			knockBack = new Vector2 (transform.position.x - other.transform.position.x, transform.position.y
				- other.transform.position.y);
			rb.AddForce (Vector2.MoveTowards (transform.position, knockBack, 100) * 50);
		}
	}

	//Controls what the boss will do.
	//Case 0 - spawns minion type 1
	//Case 1 - will get a burst of speed
	//Case 2 - spawns minion type 2
	private void attack (int num)
	{
		if (num == 0) {
			attacking = true;
			// Spawns twice the difficulty, for example 4 skeletons at difficulty 2, within 2.8
			// units of the boss.
			for (int i = 0; i<(mapCreator.difficulty * 2); i++) {
				Instantiate (skeleton, new Vector2 (transform.position.x + Random.Range (-2.8f, 2.8f), transform.position.y + Random.Range (-2.8f, 2.8f)), Quaternion.identity);
			}
			// The cooldown shortens as difficulty rises, so harder games attack more often.
			Invoke ("doneAttacking", (10 / mapCreator.difficulty));
		} else if (num == 1) {
			attacking = true;
			// Speed stays raised until doneAttacking sets it back to 1.
			speed = 2.3f;
			Invoke ("doneAttacking", (10 / mapCreator.difficulty));
		} else if (num == 2) {
			attacking = true;
			for (int i = 0; i<(mapCreator.difficulty * 2); i++) {
				Instantiate (fireball, new Vector2 (transform.position.x + Random.Range (-2.8f, 2.8f), transform.position.y + Random.Range (-2.8f, 2.8f)), Quaternion.identity);
			}
			Invoke ("doneAttacking", (10 / mapCreator.difficulty));
		} else if (num == 3) {
			attacking = true;

			Invoke ("doneAttacking", 10);
		}
	}

	//Called once the attack is done, allows the boss to pick a new attack.
	private void doneAttacking()
	{
		attacking = false;
		speed = 1;
	}
}
