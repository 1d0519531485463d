using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Reads input, applies movement and drives the HUD every physics step; other scripts read its
/// pause, dead, potions and movement fields, so those must stay public and current.
/// </summary>
public class playerController : MonoBehaviour
{
    //Game Objects
    [Space(30)]
    [Header("Game Objects")]
    public GameObject bossHealthBar; //bar that shows boss health
    public GameObject gameManager; //controls the map the player is in
    public GameObject healthBar2; //2nd half of health bar
    public GameObject healthBar3; //3rd half of health bar
    public GameObject staminaBar; //stamina bar
    public GameObject healthBar; //1st half of health bar
    public GameObject purpleBar; //power-up time left bar
    public GameObject yellowBar; //speed-up time left bar
    public GameObject tombstone; //tombstone that spawns the boss
    public GameObject blueBar; //spectral state time left bar
    public GameObject deadPic; //"need better image" text
    public GameObject player; //player game object
    public GameObject winPic; //win screen image
    public GameObject mM; //menu manager game object

    //Components
    [Space(30)]
    [Header("Components")]
	public weaponScript weaponScript;
    public chestScript chestScript;
	public mapCreator mapCreator;
    public bossScript bossScript;
    private SpriteRenderer sr;
    private Rigidbody2D rb;
    private AudioSource aS;
    private Animator animator;

    //UI
    public Text levelText; //what level you are on
    public Text scoreText; //score text
    public Text potionText; //amount of potions
    public RawImage minimap; //minimap
    public Image healthPic; //health heart image

    //Stats
    [Header("Player Stats")]
    [Range(1, 500)]
    public float health; //current health
    [Range(1, 500)]
    public float maxHealth; //max health
    [Range(0, 100)]
    public int stamina; //current stamina
    [Range(0, 500)]
    public int maxStamina; //max stamina
    [Range(0, 100)]
    public int potions; //number of potions
    public float speed; //movement speed
    public int score; //score
    public bool spectral; //bool for spectral state
    [Space(30)]
    [Header("Other")]
    public float bossHealth; //current boss health
    public bool dead; //player state
    public bool win; //win state
    public bool pause; //pause state
    private bool won; //used to make sure win behaves

    //Movement
    [Header("Movement")]
    [Space(30)]
    public float moveVertical;
    public float moveHorizontal;
    private bool once; //used to ensure code only runs once (spawning the boss)
    private bool once2; //used to ensure code to show boss health bar only runs once
    private float t; //time for general stuff
    private float lastH; //time since last "cheated" health
    private float lastN; //time since last "cheated" level
    private float lastM; //time since last "cheated" stamina
    private float lastE; //last time a potion was used
    private float lastP; //last time pause was used
    private Vector2 moveDirection;
    private Vector2 knockBack; //force to move the player when hurt
    public bool speedboost; //state of having speedboost
    private bool toBoss; //used to ensure code to take player to boss floor only runs once
    private Vector2 vel; //vel that is saved when pausing
    private bool spaceHeld, fireHeld; //whether space and Fire1 were held on the last step

    //Other
    public Text paused; //paused text

    private void Start()
    {
        //Starting time and getting the last time variable
        t = Time.time;
        lastH = t;
        lastN = t;
        lastM = t;
        lastE = t;
        lastP = t;

        //Initialize game objects
        GameObject gM = GameObject.Find("gameManager");
        Transform w = transform.Find("Weapon");
        mM = GameObject.Find("menuManager");

        //UI stuff
        minimap = GameObject.Find("minimapImage").GetComponent<RawImage>();
        potionText = GameObject.Find("potionText").GetComponent<Text>();
        healthPic = GameObject.Find("healthPic").GetComponent<Image>();
        scoreText = GameObject.Find("scoreText").GetComponent<Text>();
        levelText = GameObject.Find("levelText").GetComponent<Text>();
        paused = GameObject.Find("paused").GetComponent<Text>();

        //Initialize components
		mapCreator = gM.GetComponent<mapCreator>();
		weaponScript = w.GetComponent<weaponScript> ();
        aS = gM.GetComponent<AudioSource>();
        sr = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();

        //Setting stat values
        health = (20f / mapCreator.difficulty); //starting health
        health = Mathf.RoundToInt(health); //makes health an int
		maxHealth = health + 5; //starter max health
        maxStamina = 100; //Starting max stamina
        stamina = 100; //Starting stamina
        score = 0; //Starting score
        scoreText.text = "Score: " + score;
        potions = 0; //Starting potions
        potionText.text = "x " + potions; //Shows potions
        levelText.text = "Level: " + mapCreator.level;

        paused.enabled = false; // don't show pause at start
    }

    void FixedUpdate()
    {
        // Keeps the player inside the map: with size 50 the allowed range is 0.8 to 38.4 (50 - 10
        // - 1.6) on both axes.
        transform.position = new Vector2(Mathf.Clamp(transform.position.x, 0.8f, mapCreator.size - 0.2f * mapCreator.size - 1.6f), Mathf.Clamp(transform.position.y, 0.8f, mapCreator.size - 0.2f * mapCreator.size - 1.6f));

        t = Time.time;
        // The 0.3 second gap stops one key press from firing the cheat again across several
        // physics steps.
        if (Input.GetKeyDown("h") && t > lastH + 0.3f) //cheat health
        {
            lastH = t;
            // Max health grows only while at or below 400, so it tops out at 500, matching the
            // Range on the field.
            if (maxHealth <= 400)
            {
                maxHealth = maxHealth + 100;
            }
            health = maxHealth;
        }
        if (Input.GetKeyDown("b") && !toBoss) //go to the boss floor
        {
            mapCreator.level = 10;
            mapCreator.next = true;
            toBoss = true;
            transform.position = new Vector2(0.8f, 0.8f);
        }
        if (Input.GetKeyDown("n") && t > lastN + 0.3f) //cheat go to the next level
        {
            lastN = t;
            mapCreator.next = true;
            transform.position = new Vector2(0.8f, 0.8f);
        }
        if (Input.GetKeyDown("m") && t > lastM + 0.3f) //cheat stamina
        {
            lastM = t;
            // Stamina max tops out at 1000, which is above the 500 Range on maxStamina, so the
            // inspector can't show it.
            if (maxStamina <= 900)
            {
                maxStamina = maxStamina + 100;
            }
            stamina = maxStamina;
        }
        if (Input.GetKeyDown("escape") && t > lastP + 0.3f) //pause game
        {
            lastP = t;
            if (!pause) //play -> pause
            {
                // Velocity is saved before zeroing so unpausing can restore it.
                vel = rb.velocity;

                paused.enabled = true;
                rb.velocity = new Vector2(0, 0);
                bossHealthBar.SetActive(false);
                healthBar2.SetActive(false);
                staminaBar.SetActive(false);
                healthBar.SetActive(false);
                purpleBar.SetActive(false);
                yellowBar.SetActive(false);
                potionText.enabled = false;
                blueBar.SetActive(false);
                levelText.enabled = false;
                scoreText.enabled = false;
                healthPic.enabled = false;
                minimap.enabled = false;

                pause = true;
            }
            else //pause -> play
            {
                paused.enabled = false;

                // On unpause each timer bar comes back only if its effect is still running, so a
                // finished power-up doesn't leave a stale bar.
                if (weaponScript.bigSword)
                {
                    purpleBar.SetActive(true);
                }
                else
                {
                    purpleBar.SetActive(false);
                }
                if (spectral)
                {
                    blueBar.SetActive(true);
                }
                else
                {
                    blueBar.SetActive(false);
                }
                if (speedboost)
                {
                    yellowBar.SetActive(true);
                }
                else
                {
                    yellowBar.SetActive(false);
                }
                // The boss bar is restored only once it has been shown before.
                if (once2)
                {
                    bossHealthBar.SetActive(true);
                }
                healthBar2.SetActive(true);
                staminaBar.SetActive(true);
                healthBar.SetActive(true);
                potionText.enabled = true;
                levelText.enabled = true;
                scoreText.enabled = true;
                healthPic.enabled = true;
                minimap.enabled = true;

                rb.velocity = vel;

                pause = false;
            }
        }

        // While paused, health, stamina, movement and potions are all frozen because nothing in
        // this block runs.
        if (!pause)
        {
            if (health > maxHealth)
            {
                health = maxHealth;
            }
            // The health bar has three pieces: healthBar2 covers the top 5 points below max,
            // healthBar3 the last 5, and healthBar the middle. Each is scaled to health / 5, so 10
            // health draws a width of 2.
            if (health > maxHealth - 5)
            {
                healthBar.SetActive(false);
                healthBar2.SetActive(true);
                healthBar2.transform.localScale = new Vector3((health / 5), 0.15f, 0);
            }
            else
            {
                healthBar.SetActive(true);
                healthBar2.SetActive(false);
            }
            if (health <= 5)
            {
                healthBar.SetActive(false);
                healthBar3.SetActive(true);
                healthBar3.transform.localScale = new Vector3((health / 5), 0.15f, 0);
            } else
            {
                healthBar.SetActive(true);
                healthBar3.SetActive(false);
            }
            if (!dead)
            {
                levelText.text = "Level: " + mapCreator.level;
                scoreText.text = "Score: " + score;
                potionText.text = "x " + potions;
            } else
            {
                scoreText.transform.position = new Vector2((Screen.width / 2) - 90, 32); //changes score text when dead
                scoreText.text = "Score: " + score;
                staminaBar.SetActive(false);
                healthBar.SetActive(false);
                potionText.enabled = false;
                levelText.enabled = false;
                healthPic.enabled = false;
                minimap.enabled = false;
            }

            // Death and win checks run only once each, and not while the floor is being built.
            if (!dead && !mapCreator.doingSetup && !won)
            {
                if (health <= 0)
                {
                    Instantiate(deadPic, new Vector2(1, 0.8f), Quaternion.identity);
                    rb.constraints = RigidbodyConstraints2D.FreezeAll;
                    transform.position = new Vector2(0.8f, 0.8f);
                    aS.pitch = 0.1f;
                    aS.volume = 10;
                    dead = true;
                }
                if (mapCreator.bossSpawned && !once2)
                {
                    // The 4.525 second delay matches the tombstone's delete delay, so the bars
                    // move down once the boss bar appears.
                    Invoke("barMove", 4.525f);
                    once2 = true;
                }
                if (win && !won)
                {
                    Instantiate(winPic, new Vector2(1, 0.8f), Quaternion.identity);
                    rb.constraints = RigidbodyConstraints2D.FreezeAll;
                    transform.position = new Vector2(0.8f, 0.8f);
                    healthBar.SetActive(false);
                    staminaBar.SetActive(false);
                    levelText.enabled = false;
                    potionText.enabled = false;
                    scoreText.transform.position = new Vector2((Screen.width / 2) - 90, 32); //changes score text when dead
                    scoreText.text = "Score: " + score;
                    healthPic.enabled = false;
                    minimap.enabled = false;
                    aS.Stop();
                    won = true;
                }

                moveVertical = (Input.GetAxis("Vertical"));
                moveHorizontal = (Input.GetAxis("Horizontal"));

                if (moveHorizontal > 0)
                {
                    sr.flipX = false;
                }
                else if (moveHorizontal < 0)
                {
                    sr.flipX = true;
                }

                // Sprinting costs 2 stamina per step; speed rises to 5 only above 10 stamina, so
                // near empty the player keeps running at 3 while still spending stamina.
                if (Input.GetKey("left shift") && stamina > 0)
                {
                    if (stamina > 10)
                    {
                        speed = 5;
                    }
                    stamina -= 2;
                }
                else
                {
                    speed = 3;
                    // Stamina regains 1 per step only when shift isn't held or stamina is empty.
                    if (stamina < maxStamina)
                    {
                        stamina += 1;
                    }
                }
                if (speedboost)
                {
                    speed = 5;
                }
                // Holding attack keeps the animation running, but stamina drops by 25 only on the
                // step the button goes down; the 20 threshold stops a new swing when stamina is
                // low.
                if ((Input.GetKey("space") || Input.GetButton("Fire1")) && stamina > 20)
                {
                    if ((Input.GetKey("space") && !spaceHeld) || (Input.GetButton("Fire1") && !fireHeld))
                    {
                        stamina -= 25;
                    }
                    animator.SetBool("Attack", true);
                }
                else
                {
                    animator.SetBool("Attack", false);
                }

                transform.Translate(new Vector2(moveHorizontal, moveVertical) * speed * Time.deltaTime);
            }

            if (mapCreator.doingSetup)
            {
                rb.velocity = new Vector2(0, 0);
            }

            // Potions heal 5 and can be used once every 3 seconds; the cap at max health is
            // applied on the next step.
            if (Input.GetKeyDown("e") && Time.time > lastE + 3 && potions > 0) //uses potion
            {
                potions--;
                health += 5;
                lastE = Time.time;
            }

            healthBar.transform.localScale = new Vector3((health / 5), 0.15f, 0);
            staminaBar.transform.localScale = new Vector3(stamina / 25f, 0.15f, 0);
            if (mapCreator.bossSpawned && !pause)
            {
                bossHealthBar.SetActive(true);
                bossHealthBar.transform.localScale = new Vector3((bossHealth / 5), 0.4f, 0);
            }
        }
        spaceHeld = Input.GetKey("space");
        fireHeld = Input.GetButton("Fire1");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("stairs")) //when player finds stairs, generate a new floor
        {
            mapCreator.next = true;
            // The short delay lets the map rebuild before the player is moved to the new floor
            // start.
            Invoke("spawn", 0.05f);
        }
        if (other.CompareTag("tombstone") && !once) //when player finds tombstone, spawn boss
        {
            mapCreator.bossSpawned = true;
            once = true;
        } 
    }

    void spawn()
    {
        transform.position = new Vector2(1, 1);
    }

    private void OnCollisionEnter2D(Collision2D coll) //if player hits ememy, take x damge and push the player away
    {
        if (coll.gameObject.tag == "Enemy")
        {
            health = health - 1;
			// Knockback points from the enemy to the player; the same is done for the boss hand.
			knockBack = new Vector2(transform.position.x - coll.transform.position.x, transform.position.y - coll.transform.position.y);
			rb.AddForce (Vector2.MoveTowards(transform.position, knockBack, 100) * 200);
        }
        if (coll.gameObject.tag == "hand")
        {
            health = health - 1;
            knockBack = new Vector2(transform.position.x - coll.transform.position.x, transform.position.y - coll.transform.position.y);
            rb.AddForce(Vector2.MoveTowards(transform.position, knockBack, 100) * 200);
        }
    }

    private void barMove() //moves the power up time bars down after boss health bar appears
    {
        // Each bar moves down by a further 0.195, so they stack evenly below the boss bar.
        staminaBar.transform.position = new Vector2(staminaBar.transform.position.x, staminaBar.transform.position.y - 0.195f);
        purpleBar.transform.position = new Vector2(purpleBar.transform.position.x, purpleBar.transform.position.y - 0.39f);
        blueBar.transform.position = new Vector2(blueBar.transform.position.x, blueBar.transform.position.y - 0.585f);
        yellowBar.transform.position = new Vector2(yellowBar.transform.position.x, yellowBar.transform.position.y - 0.78f);
    }

    void OnGUI()
    {
        // IMGUI buttons show only while dead, won or paused.
        if (dead || win || pause) //shows buttons when player dies
        {
            if (GUI.Button(new Rect(20, 20, 100, 50), "Main Menu"))
            {
                aS.mute = true;
                // The menu manager is destroyed before loading the main menu, so a duplicate isn't
                // created when the menu scene loads.
                Destroy(mM);
                SceneManager.LoadScene("mainMenu");
            }

            if (GUI.Button(new Rect(20, 80, 100, 50), "Restart"))
            {
                aS.mute = true;
                SceneManager.LoadScene("scene1");
            }
            if (GUI.Button(new Rect(20, 140, 100, 50), "Quit"))
            {
                Application.Quit();
            }
        }
    }
}
