using UnityEngine;

/// <summary>
/// Plays the activation animation once and then removes the tombstone.
/// </summary>
public class tombstoneScript : MonoBehaviour
{
    //Components
    [Header("Components")]
    public bool active;
    private bool once; //used so code in update only happens once
    //Game Objects
    [Header("Game Objects")]
    [Space(30)]
    public GameObject tombstone;
    //Components
    [Header("Components")]
    [Space(30)]
    private Animator animator;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>(); //initialize animator
    }

    // Update is called once per frame
    void Update()
    {
        if (active && !once) //once the tombstone is activated, starts animation
        {
            animator.SetBool("active", true);
            once = true;
            // 4.525 seconds is the same delay the player uses before moving the bars for the boss.
            Invoke("delete", 4.525f); //delete tombstone after a while
        }
    }

    void delete()
    {
        Destroy(tombstone); //delete tombstone
    }
}
