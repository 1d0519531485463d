// The host's part of the game, in place of Unity's scene files: builds the scenes mainMenu and scene1
// with the objects, tags, fields and prefabs that the scripts use.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Engine.Load looks up each builder by scene name, so this must run before any scene is
    /// loaded.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["mainMenu"] = MainMenu;
        Engine.Scenes["scene1"] = Scene1;
    }

    /// <summary>
    /// Load calls this after killing the old root objects. Each new GameObject joins the scene at
    /// once, while Engine.Prefab objects stay outside it.
    /// </summary>
    static void MainMenu()
    {
        GameObject manager = new GameObject("menuManager");
        manager.AddComponent<menuManager>().mM = manager;
        Music(manager);
        // One camera object is shared by the menu scripts through their cam fields, and Show
        // prints its position.
        GameObject cam = new GameObject("Main Camera");
        cam.transform.position = new Vector3(0, 0, -5);
        // The host reaches these by name. When no drawn button has the label "How To Play",
        // Engine.Click finds the active object with that name and sends it OnMouseDown.
        new GameObject("Play").AddComponent<play>().cam = cam;
        new GameObject("How To Play").AddComponent<howToPlay>().cam = cam;
        new GameObject("Back").AddComponent<back>().cam = cam;
        new GameObject("Easy").AddComponent<easy>().cam = cam;
        new GameObject("Normal").AddComponent<normal>().cam = cam;
        new GameObject("Hard").AddComponent<hard>().cam = cam;
        new GameObject("Quit").AddComponent<quit>();
    }

    static void Scene1()
    {
        GameObject manager = new GameObject("gameManager");
        mapCreator map = manager.AddComponent<mapCreator>();
        Music(manager);
        map.sizeInc = 10;
        map.bossMusic = new AudioClip { name = "bossMusic" };
        // levelImage and its LevelText child are scene objects. Because activity is inherited,
        // deactivating levelImage also hides the text from GameObject.Find and from Show.
        map.levelImage = new GameObject("levelImage");
        GameObject levelText = new GameObject("LevelText");
        levelText.transform.parent = map.levelImage.transform;
        map.levelText = levelText.AddComponent<Text>();
        new GameObject("minimapImage").AddComponent<RawImage>();
        new GameObject("healthPic").AddComponent<Image>();
        // These are plain Text objects that Show prints while enabled. "levelText" and the child
        // "LevelText" differ in case, and Find compares names exactly.
        foreach (string text in new[] { "potionText", "scoreText", "levelText", "paused" }) new GameObject(text).AddComponent<Text>();
        GameObject.Find("paused").GetComponent<Text>().text = "Paused";

        // Prefabs are kept out of the scene, so they get no frames and no Find hits; only copies
        // made by Instantiate take part.
        GameObject coin = Prefab("coin", "coin", true);
        // Engine.CopyFields remaps a prefab's field that points at the prefab itself. So each
        // copy's coin field holds that copy, not the prefab.
        coin.AddComponent<coinScript>().coin = coin;
        GameObject potion = Prefab("potion", "potion", true);
        potion.AddComponent<potionScript>().potion = potion;
        // Fields that point outside the copied tree keep pointing at the prefab in every copy.
        // This holds for this field and for the skeleton's coin and potion.
        map.potion = potion;

        map.player = Prefab("Player", "Player", false, true);
        playerController player = map.player.AddComponent<playerController>();
        map.player.AddComponent<SpriteRenderer>();
        map.player.AddComponent<Animator>();
        // Weapon is a child, so it is cloned with the player. It is placed while the prefab sits
        // at the origin, so it keeps its offset: a player made at (2, 3) gets its weapon at
        // (2.363, 3.27).
        GameObject weapon = Child(map.player, "Weapon", "sword");
        weapon.transform.position = new Vector3(0.363f, 0.27f, 0);
        weapon.AddComponent<weaponScript>();
        Box(weapon, 0.2f, true);
        // Each bar field points into the prefab's own children, so every copy gets fields pointing
        // at its own bars.
        player.healthBar = Child(map.player, "healthBar");
        player.healthBar2 = Child(map.player, "healthBar2");
        player.healthBar3 = Child(map.player, "healthBar3");
        player.staminaBar = Child(map.player, "staminaBar");
        player.purpleBar = Child(map.player, "purpleBar");
        player.yellowBar = Child(map.player, "yellowBar");
        player.blueBar = Child(map.player, "blueBar");
        player.bossHealthBar = Child(map.player, "bossHealthBar");
        // Clone copies the active flag, so these five start inactive. A new player therefore shows
        // only healthBar, healthBar2 and staminaBar.
        foreach (GameObject bar in new[] { player.healthBar3, player.purpleBar, player.yellowBar, player.blueBar, player.bossHealthBar }) bar.SetActive(false);
        player.deadPic = Engine.Prefab("deadPic");
        player.winPic = Engine.Prefab("winPic");

        // Enemy prefabs get a body and a solid box. Their first overlaps with other solid boxes
        // arrive as OnCollisionEnter2D, not as trigger messages.
        map.skeleton = Prefab("skeleton", "Enemy", false, true);
        skeletonScript skeleton = map.skeleton.AddComponent<skeletonScript>();
        map.skeleton.AddComponent<SpriteRenderer>();
        skeleton.skeleton = map.skeleton;
        skeleton.healthBar = Child(map.skeleton, "healthBar");
        skeleton.coin = coin;
        skeleton.potion = potion;

        // Only the boss's field holds the fireball prefab.
        GameObject fireball = Prefab("fireball", "Enemy", false, true);
        fireball.AddComponent<fireballScript>().fireball = fireball;
        fireball.AddComponent<SpriteRenderer>();

        map.skelBoss = Prefab("skelBoss", "Enemy", false, true);
        bossScript boss = map.skelBoss.AddComponent<bossScript>();
        map.skelBoss.AddComponent<SpriteRenderer>();
        boss.boss = map.skelBoss;
        boss.skeleton = map.skeleton;
        boss.fireball = fireball;
        // The hands have solid boxes but no body of their own. Contacts skips any pair where
        // neither box's object has a Rigidbody2D, so a hand only meets objects that have one.
        boss.LHand = Child(map.skelBoss, "LHand", "hand");
        boss.LHand.transform.position = new Vector3(-1, 0, 0);
        Box(boss.LHand, 0.5f, false);
        boss.RHand = Child(map.skelBoss, "RHand", "hand");
        boss.RHand.transform.position = new Vector3(1, 0, 0);
        Box(boss.RHand, 0.5f, false);

        // Tombstones, chests, pickups, power-ups and stairs use trigger boxes, so touching them
        // sends OnTriggerEnter2D.
        map.tombstone = Prefab("Tombstone", "tombstone", true);
        map.tombstone.AddComponent<tombstoneScript>().tombstone = map.tombstone;
        map.tombstone.AddComponent<Animator>();
        map.chest = Prefab("chest", "chest", true);
        chestScript chest = map.chest.AddComponent<chestScript>();
        map.chest.AddComponent<Animator>();
        chest.coin = coin;
        chest.potion = potion;

        map.purpleBall = Prefab("purpleBall", "powerUp", true);
        map.purpleBall.AddComponent<purpleBallScript>().purpleBall = map.purpleBall;
        map.blueBall = Prefab("blueBall", "powerUp", true);
        map.blueBall.AddComponent<blueBallScript>().blueBall = map.blueBall;
        map.yellowBall = Prefab("yellowBall", "powerUp", true);
        map.yellowBall.AddComponent<yellowBallScript>().yellowBall = map.yellowBall;

        map.stairs = Prefab("stairs", "stairs", true);
        // Floor and wall prefabs get only a tag and no box, so they never report contacts. Show
        // leaves them out by tag.
        map.mapTile = Engine.Prefab("mapTile");
        map.mapTile.tag = "floor";
        map.wall = Engine.Prefab("wall");
        map.wall.tag = "wall";
    }

    static void Music(GameObject owner)
    {
        AudioSource music = owner.AddComponent<AudioSource>();
        // The clip is named after its owner, for example "menuManager music". Play only marks it
        // as playing.
        music.clip = new AudioClip { name = owner.name + " music" };
        music.Play();
    }

    /// <summary>A prefab with a 0.5 x 0.5 box, and a body with drag 10 if it moves.</summary>
    static GameObject Prefab(string name, string tag, bool trigger, bool body = false)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        // Move divides velocity by 1 + 10 × 0.02 = 1.2 each frame. A body at speed 6 moves 0.12 in
        // one frame and is down to speed 5 afterwards.
        if (body) prefab.AddComponent<Rigidbody2D>().drag = 10;
        Box(prefab, 0.5f, trigger);
        return prefab;
    }

    /// <summary>
    /// Children are made with Engine.Prefab, so they stay out of the scene along with the prefab
    /// they hang under.
    /// </summary>
    static GameObject Child(GameObject parent, string name, string tag = "Untagged")
    {
        GameObject child = Engine.Prefab(name);
        child.tag = tag;
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Height is always 0.5. Overlap multiplies both sides by the transform's scale.
    /// </summary>
    static void Box(GameObject owner, float width, bool trigger)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, 0.5f);
        box.isTrigger = trigger;
    }
}
