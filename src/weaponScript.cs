/*
 * Places and turns the player's sword each physics step and reports whether it is swinging. Start
 * finds the spawned player and its playerController. FixedUpdate then reads that controller's
 * pause, dead, stamina and movement values, keeps four facing flags across steps, and puts the
 * sword beside, above, below or out to the side of the player. skeletonScript reads swing to
 * decide whether a sword contact does damage. bigSword selects the larger offsets.
 */
using UnityEngine;

public class weaponScript : MonoBehaviour
{
    //Game objects
    [Space(30)]
    [Header("Game Objects")]
    public GameObject player;

    //Components
    [Space(30)]
    [Header("Components")]
	public playerController playerController;

    //Bools
    [Header("Bools")]
    public bool swing;
    /// <summary>
    /// Facing flags kept between steps. Left and right change only with horizontal input, and up
    /// and down only with vertical input, so each keeps its value while its axis is zero.
    /// </summary>
    private bool right;
    private bool left;
    private bool up;
    private bool down;
    /// <summary>
    /// Set and cleared by the purple ball power-up. Skeletons lose 2 health per hit instead of 1
    /// while it is set.
    /// </summary>
    public bool bigSword;

    private bool pause;
    private float lastP; //time used to delay input for pause

    // Use this for initialization
    void Start()
    {
        // Looks up the spawned player by its instance name, so that player must exist when this
        // Start runs.
        player = GameObject.Find("Player(Clone)");
        playerController = player.GetComponent<playerController> ();
    }

    //Move and rotate sword
	void FixedUpdate ()
	{
        // While paused or dead nothing here runs, so the sword keeps its last pose and swing keeps
        // its last value.
        if (!playerController.pause && !playerController.dead)
        {

            if ((Input.GetKey("space") && playerController.stamina > 20) || (Input.GetButton("Fire1") && playerController.stamina > 20))
            {
                swing = true;
            }
            else
            {
                swing = false;
            }

            float x = player.transform.position.x;
            float y = player.transform.position.y;

            // Cleared every step so the resting pose is unrotated; only the swing branches below
            // turn the sword.
            transform.eulerAngles = new Vector3(0, 0, 0); //reset weapon rotation

            // Uses the facing left from the previous step; the position is set again below once
            // this step's input has updated the facing.
            if (left) //used to make sword not stay inside player when swinging
            {
                if (bigSword)
                {
                    transform.position = new Vector2(x - 0.43f, y + 0.6f);
                }
                else
                {
                    transform.position = new Vector2(x - 0.363f, y + 0.27f);
                }
            }
            else if (right)
            {
                if (bigSword)
                {
                    transform.position = new Vector2(x + 0.43f, y + 0.6f);
                }
                else
                {
                    transform.position = new Vector2(x + 0.363f, y + 0.27f);
                }
            }

            float moveHorizontal = (playerController.moveHorizontal);
            float moveVertical = (playerController.moveVertical);

            if (moveHorizontal > 0)
            {      
                right = true;
                left = false;
                up = false;
                down = false;
            }
            else if (moveHorizontal < 0)
            {      
                right = false;
                left = true;
                up = false;
                down = false;
            }
            else 
            {
                // With no horizontal input the facing is kept. Only on the first step, before any
                // flag is set, does it default to right.
                if (!right && !left && !up && !down)
                {
                    right = true;
                    left = false;
                    up = false;
                    down = false;
                }
            }

            // Vertical input leaves left and right alone, so facing right and up together is
            // possible. With zero vertical input the earlier up or down stays.
            if (moveVertical > 0)
            {
                up = true;
                down = false;
            }
            else if (moveVertical < 0)
            {
                up = false;
                down = true;
            }

            if (right) //is facing right
            {
                if (bigSword)
                {
                    transform.position = new Vector2(x + 0.43f, y + 0.6f);
                }
                else
                {
                    transform.position = new Vector2(x + 0.363f, y + 0.27f);
                }
                // Up or down puts the sword straight above or below the player, turned 180 degrees
                // for down. Otherwise it points out to the side. For example, with the player at
                // (2, 3) facing right, no up or down, and the normal sword, the sword goes to
                // (2.75, 3.05), turned -90 degrees. The big sword goes to (3.1, 3.05).
                if (swing) //sword is attacking
                {
                    if (up)
                    {
                        if (bigSword)
                        {
                            transform.position = new Vector2(x, y + 1.1f);
                        }
                        else
                        {
                            transform.position = new Vector2(x, y + 0.75f);
                        }
                    }
                    else if (down)
                    {
                        transform.eulerAngles = new Vector3(0, 0, 180);
                        if (bigSword)
                        {
                            transform.position = new Vector2(x, y - 1.1f);
                        }
                        else
                        {
                            transform.position = new Vector2(x, y - 0.75f);
                        }

                    }
                    else
                    {
                        transform.eulerAngles = new Vector3(0, 0, -90);
                        if (bigSword)
                        {
                            transform.position = new Vector2(x + 1.1f, y + 0.05f);
                        }
                        else
                        {
                            transform.position = new Vector2(x + 0.75f, y + 0.05f);
                        }
                    }
                }
            }
            else if (left) //is facing left
            {
                if (bigSword)
                {
                    transform.position = new Vector2(x - 0.43f, y + 0.6f);
                }
                else
                {
                    transform.position = new Vector2(x - 0.363f, y + 0.27f);
                }
                if (swing) //sword is swinging
                {
                    if (up)
                    {
                        if (bigSword)
                        {
                            transform.position = new Vector2(x, y + 1.1f);
                        }
                        else
                        {
                            transform.position = new Vector2(x, y + 0.75f);
                        }
                    }
                    else if (down)
                    {
                        transform.eulerAngles = new Vector3(0, 0, 180);
                        if (bigSword)
                        {
                            transform.position = new Vector2(x, y - 1.1f);
                        }
                        else
                        {
                            transform.position = new Vector2(x, y - 0.75f);
                        }
                    }
                    else
                    {
                        // Mirror of the right-facing side swing, turned 90 degrees instead of -90
                        // and offset to the left.
                        transform.eulerAngles = new Vector3(0, 0, 90);
                        if (bigSword)
                        {
                            transform.position = new Vector2(x - 1.1f, y + 0.05f);
                        }
                        else
                        {
                            transform.position = new Vector2(x - 0.75f, y + 0.05f);
                        }
                    }
                }
            }
        }
	}
}
