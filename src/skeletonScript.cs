using UnityEngine;

/// <summary>
/// Chases the player when within range, takes sword hits and drops loot when it dies.
/// </summary>
public class skeletonScript : MonoBehaviour
{
    //Game Objects
    [Space(30)]
    [Header("Game Objects")]
    public GameObject skeleton; //skeleton game object
    public GameObject player; //player game object
    public GameObject potion; //potion game object
    public GameObject coin; //coin game object
    public GameObject healthBar; //health bar
    //Components
    [Space(30)]
    [Header("Components")]
    public playerController playerController;
    public weaponScript weaponScript;
    public mapCreator mapCreator;
    private SpriteRenderer sr;
    private Rigidbody2D rb;
    //Stats
    [Header("Skeleton Stats")]
    [Range(1, 4)]
    public float health; //health
    public float speed; //speed
    //Movement
    [Header("Movement")]
    [Space(30)]
    public float moveX;
    public float moveY;
    private float moveVertical;
    private float moveHorizontal;
    private float playerPosX; //players x coordinate
    private float playerPosY; //players y coordinate
    private Vector2 moveDirection;
    private Vector2 knockBack; //force to move the skeleton when hurt
    private Vector2 vel; //vel that is saved when pausing
    private bool wasPaused; //whether the last step was paused

    // Use this for initialization
    void Start()
    {
        //Initialize game objects and components
        player = GameObject.Find("Player(Clone)");
        Transform w = player.transform.Find("Weapon");
        GameObject gM = GameObject.Find("gameManager");
        playerController = player.GetComponent<playerController>();
        mapCreator = gM.GetComponent<mapCreator>();
        weaponScript = w.GetComponent<weaponScript>();
        sr = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();

        speed = 1; //set starting speed
        // Health scales with difficulty, e.g. difficulty 2 gives 6 hits with a normal sword.
        health = (3f * mapCreator.difficulty); //set health depending on difficulty
        health = Mathf.RoundToInt(health); //makes it an int
    }

    void FixedUpdate()
    {
        transform.position = new Vector2(Mathf.Clamp(transform.position.x, 0.8f, mapCreator.size - 0.2f * mapCreator.size - 1.6f), Mathf.Clamp(transform.position.y, 0.8f, mapCreator.size - 0.2f * mapCreator.size - 1.6f));

        if (!playerController.pause)
        {
            // Restores the velocity that was saved while the game was paused.
            if (wasPaused) //unpausing
            {
                rb.velocity = vel;
                vel = new Vector2(0, 0);
                wasPaused = false;
            }

            if (!mapCreator.doingSetup)
            {
                if (health <= 0) //dies
                {
                    playerController.score = playerController.score + 10; //gives score
                    // Random.Range with ints excludes the upper bound, so the roll is 1 to 6: a
                    // coin on 1, a potion on 2, so a one in three chance of a drop.
                    int roll = Random.Range(1, 7); //gives 1 in 3 chance to drop something
                    if (roll == 1)
                    {
                        Instantiate(coin, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
                    }
                    else if (roll == 2)
                    {
                        Instantiate(potion, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
                    }
                    Destroy(skeleton);
                    enabled = false; //Destroy waits for the frame's end, so no more steps count the kill again
                }

                playerPosX = player.transform.position.x;
                playerPosY = player.transform.position.y;
                // Chase range is a square that grows with level and difficulty, e.g. level 3 at
                // difficulty 2 gives 7 units either way.
                if ((transform.position.x <= playerPosX + 1 + mapCreator.level * mapCreator.difficulty) && (transform.position.x >= playerPosX - 1 - mapCreator.level * mapCreator.difficulty) //activate when player gets close
                    && (transform.position.y <= playerPosY + 1 + mapCreator.level * mapCreator.difficulty) && (transform.position.y >= playerPosY - 1 - mapCreator.level * mapCreator.difficulty))
                {
                    // Moves one unit per axis toward the player, so diagonal chasing is faster
                    // than straight chasing.
                    if (transform.position.x < playerPosX) //moves towards plater
                    {
                        moveX = 1;
                    }
                    else if (transform.position.x > playerPosX)
                    {
                        moveX = -1;
                    }
                    else
                    {
                        moveX = 0;
                    }

                    if (transform.position.y < playerPosY)
                    {
                        moveY = 1;
                    }
                    else if (transform.position.y > playerPosY)
                    {
                        moveY = -1;
                    }
                    else
                    {
                        moveY = 0;
                    }


                    moveVertical = (moveY);
                    moveHorizontal = (moveX);

                    if (moveHorizontal > 0)
                    {
                        sr.flipX = false;
                    }
                    else if (moveHorizontal < 0)
                    {
                        sr.flipX = true;
                    }

                    transform.Translate(new Vector2(moveHorizontal, moveVertical) * speed * Time.deltaTime);
                }
            }
        }
        else //pausing logic
        {
            if (!wasPaused) //saved on the first paused step only, before it is zeroed
            {
                vel = rb.velocity;
                wasPaused = true;
            }
            rb.velocity = new Vector2(0, 0);
        }

        // Bar width is health / 3, so at difficulty 1 a full-health skeleton's bar is 1 wide.
        healthBar.transform.localScale = new Vector3((health / 3), 0.15f, 0); //changes healthbar size
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only counts while the sword is swinging; the big sword does 2 damage.
        if (other.CompareTag("sword") && weaponScript.swing)  //sword colliding with skeleton, damage is different for powered up sword
        {
            if (weaponScript.bigSword)
            {
                health = health - 2;
            }
            else
            {
                health = health - 1;
            }
            knockBack = new Vector2(transform.position.x - other.transform.position.x, transform.position.y - other.transform.position.y);
            rb.AddForce(Vector2.MoveTowards(transform.position, knockBack, 100) * 200);
        }
    }
}
