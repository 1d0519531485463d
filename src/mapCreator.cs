using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Timers;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class mapCreator : MonoBehaviour
{
    //All global variables are declared up above. 
    //This allows for better use of Unity's functions as they are easy to get to and edit. 
    //To use these in unity, simply look on the mapCreator component on the map gameobject in the hierarchy and the the related variables. 
    //Various attributes are added to change how the inspector for the program looks.

    //map properties
    [Header("Map Properties")]
    [Range(1, 10)]
    public int level; //the property of the level. Checks for twitch movement and what level the player is on. Declared at 1. 
    public bool next; //for moving to the next level
    [Range(0.5f, 2)]
    public float difficulty; //the controller of how difficult the game is. Should be set to easy by default. 
    public bool bossSpawned;
    [Range(10, 100)]
    public int size; //the size of the map
    [Range(1, 10)]
    public int sizeInc; //the size increment of the map, to be added at the end of every level
    private int mapX; //the width variable
    private int mapY; //the height variable
    private float skeletonAdd; //the amount of skeletons added each level

    [Space(30)]
    [Header("Level Transition")]
    public bool doingSetup; //checking whether the level is transitioning
    public Text levelText; //the level text variable
    public GameObject levelImage; //the level text canvas checker

    //the Game Objects
    //"In unity, you need to declare variables such and game objects and components in order to access them" Declare variables of the type and then drag the component/gameobject into the component slot.
    [Space(30)]
    [Header("Game Objects")]
    public GameObject purpleBall; //the purple ball, gives a bigger sword
    public GameObject yellowBall; //the yellow ball, gives a speed boost
    public GameObject tombstone; //the tombstone for spawning bosses
    public GameObject skeleton; //the skeleton object no. 1
    public GameObject skelBoss; //the skeleton boss object
    public GameObject blueBall; //the blue ball, lets the player walk through walls

    public GameObject mapTile; //the floor of the map
    public GameObject stairs; //the stairs used to get to the next level
    public GameObject player; //the player
    public GameObject potion; //the potions found in chests. 
    public GameObject chest; //the chests, for extra loot. 
    public GameObject wall; //the walls/non-tiles. 
    [Space(30)]
    [Header("Components")]
    public playerController playerController; //the player's controller
    public tombstoneScript ts; //the tombstone script checker 
    private menuManager mM;
    public AudioSource aS; //the manager for all audio used in game.

    //The for each loop ranges. 
    [Space(30)]
    private IEnumerable<int> mapW; //the W for the for loops
    private IEnumerable<int> mapH; //the H for the for loops
    private int a; //x 
    private int b; //y
    private int c; //count



    [Header("Other")]
    public Image healthBar; //a simplistic image, declared to be a health bar. 
    public AudioClip bossMusic; //the boss music audioclip
    private GameObject[] allEnemies; //an array of all the enemies. 
    private bool[,] taken; //an array of all the tiles, which are temporarily a bool to check whether they are taken. 
    private bool once; //a check to see whether or not the boss is over. 
    private float powerUpsAdd; //the power up multiplier
    public RawImage minimap; //the minimap.



    // Start is called before the first frame update
    void Start()
    {
        //instantiate means to spawn in a game object from a prefab (a pre-made game object that can be used throughout the game). 
        //in this case, I need the player object.
        //I need it here so that the programmers are able to change the position in which the player is spawned in at the cost of me having to go back and forth to this script
        //I needed the player to spawn here to find it, through references. 
        Instantiate(player, new Vector2(0.8f, 0.8f), Quaternion.identity); //gets the player

        //when the playmode begins, it needs to set all the required variables
        GameObject temp = GameObject.Find("menuManager");
        // The clone name is what Instantiate gives the player prefab above, so this lookup depends
        // on that prefab being named Player; the serialized prefab reference is replaced by the
        // scene instance here.
        player = GameObject.Find("Player(Clone)");

        minimap = GameObject.Find("minimapImage").GetComponent<RawImage>();

        playerController = player.GetComponent<playerController>();
        mM = temp.GetComponent<menuManager>();
        aS = GetComponent<AudioSource>();
        difficulty = mM.difficulty;
        // The menu stores difficulty as an int, so halving here maps the default 2 to 1.0; with
        // the divisions below, 1 gives level*2-1 chests on level 1 while a larger menu value gives
        // fewer chests and power-ups but more skeletons.
        difficulty /= 2;


        //at the beginning, size of the map is the max size
        //the level is set to be 1
        //the length of map x, and map y are set to be the size, as well as the original heights and widths to be set to be the size
        //the taken array is set to be the map x and the map y, meaning that the taken array becomes a bunch of boolean values
        //this is so that the map doesn't need to be constantly rebuilt, only when the level changes. 

        size = 10; //declared here for testing purposes, can be changed by the movement to the next level.


        mapX = size;
        mapY = size;
        mapW = Enumerable.Range(0, size); //linq structure: linq is a system that is used to access complex computer code within a few lines. ie, listing things up. 
        //this range linq method is used to count up depending on the inputs. In this case, it counts up to size and stores it, linking it to W.
        mapH = Enumerable.Range(0, size);
        // taken is indexed [x, y] from 0 to size-1; every spawner and the tile pass assume mapX,
        // mapY, mapW, mapH and taken all share this same size.
        taken = new bool[size, size];
        level = 1; //the level of the game, determines how many skeletons/powerups and more challenging enemies there are. 
        skeletonAdd = 2; //the amount of skeletons added on each level.
        powerUpsAdd = 1; //the powerups added on each level up.
        //intialise map

        doingSetup = true;
        // map() must run after taken and the ranges are built, since every spawner writes into
        // taken.
        map();
        levelText.text = "Level " + level; //sets the level text to be displayed for one second, during this time, the game is paused. 
        levelImage.SetActive(true);
        minimap.enabled = false;
        // The name string must match HideLevelImage exactly, because Invoke looks the method up by
        // name and does nothing visible if it is renamed.
        Invoke("HideLevelImage", 2); //Calling the HideLevelImage Function below. 
    }

    void HideLevelImage()
    {
        //here, the game turns the levelImage off, allowing the player to move again and continue the game. 
        levelImage.SetActive(false);
        minimap.enabled = true;
        doingSetup = false; //doingSetup is back to its base value, allowing the level to continue. 
    }

    // FixedUpdate is called at a fixed time step
    void FixedUpdate()
    {
        // size is overwritten every physics step, so nextLevel adds sizeInc to level*10 rather
        // than to the previous map size; for example level 3 with sizeInc 5 gives a next map of
        // 35.
        size = level * 10; //This is used for testing purposes. Does not fully affect the game. 

        //there are two things that could cause an overlap on where things are placed. The spawning of enemies and the map generation themselves. 
        //Enemies were being spawned on the map. 
        //This is fixed as I disabled the chest spawn coordinates from being the same as the player's initial spawn. 


        //when a player is playing the game, and has not (literally) hit the brakes, they should not be able to move, and the audio should be paused. 
        if (!playerController.pause)
        {
            aS.UnPause();
            if (next) //when the next level function is called, the map is then reset. This portion is never called, however it is for testing purposes. 
            {
                nextLevel();
            }
            // once stays true after the first trigger, so the tombstone is activated and bossSpawn
            // is scheduled only one time per play session.
            if (bossSpawned && !once)//when a boss is spawned, and once is false, the boss music starts to play as the tombstone's function is activated. 
            {
                // This lookup relies on boss() having already instantiated the tombstone prefab,
                // whose clone carries this name.
                tombstone = GameObject.Find("Tombstone(Clone)"); //finds the ts, declares active. 
                ts = tombstone.GetComponent<tombstoneScript>();
                ts.active = true;
                Invoke("bossSpawn", 4.525f);// spawns the boss after 4.525 seconds (after the tombstone moves)
                once = true;//flick once to true, so that the boss music isn't called twice.

            }
        }
        else
        {
            aS.Pause();
        }
    }

    //the bulk of the game
    private void map()
    {
        //after the new level is determined, the spawn point is declared above the boss badge so that the player cannot tumble in for a free spawn.
        for (int i = 1; i < (3); i++)
        {
            for (int j = 1; j < (3); j++)
            {
                taken[i, j] = true;//start position ABOVE the glitch badge
            }
        }
        //declares x and y (independently) to a random number between 1 and the max (in this case, 10)
        int randX = UnityEngine.Random.Range(1, mapX - 1);
        int randY = UnityEngine.Random.Range(1, mapY - 1);
        // The stairs are moved off (1,1) so they never land on the start cell; (3,3) lies outside
        // the cleared 1 to 2 block.
        if (randX == 1 && randY == 1)//if these random numbers happen to be 1 for both x and y, they will be added to the variable so that the player does not spawn beside the overhang.
        {
            randX = 3;
            randY = 3;
        }
        taken[randX, randY] = true;
        //then spawns all the enemies and powerups as well as the chests. 
        //this is declared here, so that there are no overlaps
        enemies();
        powerUps();
        chestSpawn(randX, randY);


        //this is where the game places the tiles (above is code that declares where the enemies, chests and powerups are spawned.)
        //this is done by going through two linq methods, and by calling the method tilePlace, which puts the tile's tags true on the taken map edit to include where they are placed. 
        foreach (var w in mapW) //for each lets you go through the whole array, in this case, the mapW
        {
            foreach (var h in mapH)
            {
                // Coordinates are shifted by -1, so the first call gets (-1,-1); tilePlace clamps
                // these back into range before writing.
                tilePlace(w - 1, h - 1); //spawns the tiles to be placed
                if (w == 0) //an int declared for checking where the edges of the map are. (everything within the map, can be counted by having the first being 0, this 0 to be counted to the last mapW and MapH integer).
                {
                    a = 0;
                }
                else
                {
                    a = 1;
                }
                if (h == 0)
                {
                    b = 0;
                }
                else
                {
                    b = 1;
                }
                //the tiles at the edges cannot be used unless they are put to false. Not doing so causes movement to outside the map, out of bounds.
                taken[w - a, 0] = false;
                taken[0, h - b] = false;
                taken[w - a, mapY - 1] = false;
                taken[mapX - 1, h - b] = false;
            }
        }
        //after all that, the game checks where the tiles have been taken. 
        foreach (var w in mapW)
        {
            foreach (var h in mapH)
            {
                if (taken[w, h])
                {
                    if (w == randX && h == randY)
                    {
                        // Each grid step is 0.8 world units, so cell 5 sits at 4.0; the chest,
                        // enemy and power-up spawns use the same spacing.
                        Instantiate(stairs, new Vector2(w - 0.2f * w, h - 0.2f * h), Quaternion.identity);//places the stairs at this predetermined random location.
                    }
                    else
                    {
                        Instantiate(mapTile, new Vector2(w - 0.2f * w, h - 0.2f * h), Quaternion.identity);//Places a floor tile as long as it is not the coordinates of the stairs.
                    }
                }
                else if (!taken[w, h])
                {
                    Instantiate(wall, new Vector2(w - 0.2f * w, h - 0.2f * h), Quaternion.identity);//The rest of the tiles are placed in spawning.
                }
            }
        }
    }
    //used to create the initial map position
    //same principles as above but based on a boolean expression of True
    private void tilePlace(int x, int y)
    {



        int here = UnityEngine.Random.Range(1, 4); //the amount of tiles surrounding the true here are generated.
        for (int i = 0; i < here; i++)
        {
            int tileBlank = UnityEngine.Random.Range(1, 5);//used to check where exactly these other tiles should be in correlation with the true. 

            //attempting to ensure the tiles do not go out of bounds.
            if (y < 0)
            {
                y = 1;

            }
            if (x < 0)
            {
                x = 1;
            }
            // x and y may still equal mapX or mapY after this, which is why each branch below
            // pulls them back by one before writing.
            if (x > mapX)
            {
                x = mapX;
            }
            if (y > mapY)
            {
                y = mapY;
            }

            //placing the tile and ensuring it is not out of bounds.
            if (tileBlank == 1)
            {
                if (y >= mapY)
                {
                    y = mapY - 1;
                    taken[x, y + 1] = true;
                }
                else
                {
                    taken[x, y + 1] = true;
                }
            }
            if (tileBlank == 2)
            {
                if (x >= mapX)
                {
                    x = mapX - 1;
                    taken[x + 1, y] = true;
                }
                else
                {
                    taken[x + 1, y] = true;
                }
            }
            if (tileBlank == 3)
            {
                if (y <= 0)
                {

                    y = 1;
                    taken[x, y - 1] = true;
                }
                else
                {
                    taken[x, y - 1] = true;
                }
            }
            if (tileBlank == 4)
            {
                if (x <= 0)
                {
                    x = 1;
                    taken[x - 1, y] = true;
                }
                else
                {
                    taken[x - 1, y] = true;
                }
            }
        }
    }

    //This is the function used when the player goes to the next level. This is done by resetting all the variables and the map via destroying everything and then rebuilding below.
    //there is an extra special section that is created when the player reaches the boss room.
    //this is mainly called by the stair's script.
    void nextLevel()
    {
        minimap.enabled = false;

        // Cleanup is by tag, so any spawned prefab without one of these tags survives into the
        // next level.
        GameObject[] tempMap = GameObject.FindGameObjectsWithTag("floor"); //find the floor of the tiles
        GameObject[] tempWall = GameObject.FindGameObjectsWithTag("wall"); //find all walls
        GameObject[] tempStairs = GameObject.FindGameObjectsWithTag("stairs"); //find all 
        GameObject[] tempChests = GameObject.FindGameObjectsWithTag("chest");
        GameObject[] tempEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject[] tempCoins = GameObject.FindGameObjectsWithTag("coin");
        GameObject[] tempPot = GameObject.FindGameObjectsWithTag("potion");
        GameObject[] tempPowerUp = GameObject.FindGameObjectsWithTag("powerUp");

        //all temp's with tags are destroyed here. 
        foreach (var obj in tempMap)
        {
            Destroy(obj);
        }

        foreach (var obj in tempWall)
        {
            Destroy(obj);
        }
        foreach (var obj in tempStairs)
        {
            Destroy(obj);
        }
        foreach (var obj in tempChests)
        {
            Destroy(obj);
        }
        foreach (var obj in tempEnemies)
        {
            Destroy(obj);
        }
        foreach (var obj in tempCoins)
        {
            Destroy(obj);
        }
        foreach (var obj in tempPot)
        {
            Destroy(obj);
        }
        foreach (var obj in tempPowerUp)
        {
            Destroy(obj);
        }
        //resetting the taken map
        foreach (var w in mapW)
        {
            foreach (var h in mapH)
            {
                taken[w, h] = false;
            }
        }

        // Size is capped at 100 to match the inspector range of size.
        size = size + sizeInc;
        if (size > 100)
        {
            size = 100;
        }
        level++;

        //special scene here for the boss map.
        if (level == 11)
        {
            // The boss arena is a fixed 25 by 25 grid regardless of level or sizeInc.
            size = 5 * 5;
            mapX = size;
            mapY = size;
            mapW = Enumerable.Range(0, size);
            mapH = Enumerable.Range(0, size);
            taken = new bool[size, size];
            boss();
        }
        else
        {
            mapX = size;
            mapY = size;
            mapW = Enumerable.Range(0, size);
            mapH = Enumerable.Range(0, size);
            taken = new bool[size, size];

            // Skeleton count grows with the square of the level; on level 4 this is 18, times
            // difficulty.
            skeletonAdd = level * level + 2;
            map();
        }

        next = false;
        doingSetup = true;
        levelImage.SetActive(true);
        //different levels display on the next level.
        if (level == 11)
        {
            levelText.text = "Boss Level";
        }
        else
        {
            levelText.text = "Level " + level;
        }
        Invoke("HideLevelImage", 2);
    }

    //This is where the boss map is made and created. No more overhangs, no more random enemies, stairs or chests. just a wall and a floor. 
    void boss()
    {
        //overhang after nextlevel is disabled
        for (int i = 1; i < (2); i++)
        {
            for (int j = 1; j < (2); j++)
            {
                taken[i, j] = true; //start position
            }
        }
        //same principle as above loops, but with the idea of being practically bone dry.
        foreach (var w in mapW)
        {
            foreach (var h in mapH)
            {
                // Every cell becomes floor and the same edge writes then wall off the border,
                // leaving an open room.
                taken[w, h] = true;

                if (w == 0)
                {
                    a = 0;
                }
                else
                {
                    a = 1;
                }
                if (h == 0)
                {
                    b = 0;
                }
                else
                {
                    b = 1;
                }
                //the tiles at the edges cannot be used unless they are put to false. Not doing so causes movement to outside the map, out of bounds.
                taken[w - a, 0] = false;
                taken[0, h - b] = false;
                taken[w - a, mapY - 1] = false;
                taken[mapX - 1, h - b] = false;
                taken[mapX - 1, mapY - 1] = false;
            }
        }
        //checking where the tiles are taken in the boss map. (Only the first tile is taken, aka the one the player spawns on. Everything else is a wall and a floor)
        foreach (var w in mapW)
        {
            foreach (var h in mapH)
            {
                if (taken[w, h])
                {
                    Instantiate(mapTile, new Vector2(w - 0.2f * w, h - 0.2f * h), Quaternion.identity);
                }
                else if (!taken[w, h])
                {
                    Instantiate(wall, new Vector2(w - 0.2f * w, h - 0.2f * h), Quaternion.identity);
                }
            }
        }
        //spawning the tombstone here
        Instantiate(tombstone, new Vector2(9.8f, 9.8f), Quaternion.identity);
        //pausing the map music till the boss is slain.
        aS.Stop();

    }

    //the chest spawner
    private void chestSpawn(int sX, int sY)
    {
        //a small for loop declared for spawning the chest in a little bit
        //same principle used in other spawns, where x and y are determined to be between the edges and the only accepted chest is the diagonal.
        c = 0;
        // With difficulty 1 this gives level*2-1 chests, so 1 on level 1; a chest only counts when
        // its coordinates differ from the stairs on both axes, so draws sharing a row or column
        // are retried.
        while (c < (level * 2 / difficulty - 1))
        {
            int randX = UnityEngine.Random.Range(1, mapX - 1);
            int randY = UnityEngine.Random.Range(1, mapY - 1);

            if (randX == 1 && randY == 1)//becomes 3 as to not appear beside the overhang
            {
                randX = 3;
                randY = 3;
            }
            // The cell is marked floor even when the draw is rejected, so rejected draws still
            // open extra floor.
            taken[randX, randY] = true;
            if (randX != sX && randY != sY)
            {
                //spawns the chests in
                foreach (var w in mapW)
                {
                    foreach (var h in mapH)
                    {
                        if (w == randX && h == randY)
                        {
                            Instantiate(chest, new Vector2(randX - 0.2f * randX, randY - 0.2f * randY), Quaternion.identity);
                        }
                    }
                }
                c++;
            }
        }
    }

    //the enemies, (Only one type)
    private void enemies()
    {
        //a small for loop declared for spawning the enemies in a little bit
        //same principle used in other spawns, where x and y are determined to be between the edges and checked to be empty. then the enemy is spawned in.
        c = 0;

        // The loop only counts on free cells, so if the map had no cell left with taken false
        // inside the border it would never end.
        while (c < skeletonAdd * difficulty)
        {

            int randX = UnityEngine.Random.Range(1, mapX - 1);
            int randY = UnityEngine.Random.Range(1, mapY - 1);
            // Enemies are placed only on cells not yet marked, and mark them, so each skeleton
            // stands on a floor tile of its own.
            if (!taken[randX, randY])
            {
                if (randX == 1 && randY == 1)//becomes 3 as to not appear beside the overhang
                {
                    randX = 3;
                    randY = 3;
                }
                taken[randX, randY] = true;

                foreach (var w in mapW)
                {
                    foreach (var h in mapH)
                    {
                        if (w == randX && h == randY)
                        {
                            Instantiate(skeleton, new Vector2(randX - 0.2f * randX, randY - 0.2f * randY), Quaternion.identity);
                        }
                    }
                }
                c++;
            }

        }
    }

    //the boss spawner. 
    private void bossSpawn()
    {
        // The boss clip replaces the level music on the same AudioSource, so pausing still
        // silences it.
        aS.clip = bossMusic;
        aS.Play();

        Instantiate(skelBoss, new Vector2(10.8f, 10.8f), Quaternion.identity); //the coordinates
    }

    //the powerup spawner.
    private void powerUps()
    {

        //a random int decides what powerUps spawn
        c = 0;
        // With difficulty 1 this gives level-2 power-ups, so none appear until level 3.
        while (c < (powerUpsAdd * level / difficulty - 2))
        {

            // Each of the three ball types is picked with equal chance; a draw landing on a marked
            // cell counts nothing and is redrawn.
            int choose = UnityEngine.Random.Range(1, 4);
            if (choose == 1)
            {
                int randX = UnityEngine.Random.Range(1, mapX - 1);
                int randY = UnityEngine.Random.Range(1, mapY - 1);

                if (!taken[randX, randY])
                {
                    //same principle used in other spawns, where x and y are determined to be between the edges and checked to be empty. then the item is spawned in.
                    if (randX == 1 && randY == 1)//becomes 3 as to not appear beside the overhang
                    {
                        randX = 3;
                        randY = 3;
                    }
                    taken[randX, randY] = true;
                    foreach (var w in mapW)
                    {
                        foreach (var h in mapH)
                        {
                            if (w == randX && h == randY)
                            {
                                Instantiate(purpleBall, new Vector2(randX - 0.2f * randX, randY - 0.2f * randY), Quaternion.identity);
                            }
                        }
                    }
                    c++;
                }
            }
            else if (choose == 2)
            {
                int randX = UnityEngine.Random.Range(1, mapX - 1);
                int randY = UnityEngine.Random.Range(1, mapY - 1);

                if (!taken[randX, randY])
                {
                    if (randX == 1 && randY == 1)//becomes 3 as to not appear beside the overhang
                    {
                        randX = 3;
                        randY = 3;
                    }
                    taken[randX, randY] = true;
                    foreach (var w in mapW)
                    {
                        foreach (var h in mapH)
                        {
                            if (w == randX && h == randY)
                            {
                                Instantiate(blueBall, new Vector2(randX - 0.2f * randX, randY - 0.2f * randY), Quaternion.identity);
                            }
                        }
                    }
                    c++;
                }
            }
            else if (choose == 3)
            {
                int randX = UnityEngine.Random.Range(1, mapX - 1);
                int randY = UnityEngine.Random.Range(1, mapY - 1);

                if (!taken[randX, randY])
                {
                    if (randX == 1 && randY == 1)//becomes 3 as to not appear beside the overhang
                    {
                        randX = 3;
                        randY = 3;
                    }
                    taken[randX, randY] = true;
                    foreach (var w in mapW)
                    {
                        foreach (var h in mapH)
                        {
                            if (w == randX && h == randY)
                            {
                                Instantiate(yellowBall, new Vector2(randX - 0.2f * randX, randY - 0.2f * randY), Quaternion.identity);
                            }
                        }
                    }
                    c++;
                }
            }

        }
    }
}
