using UnityEngine;

/// <summary>
/// Chest that drops coins and potions on first contact with the player.
/// </summary>
public class chestScript : MonoBehaviour
{
	[Header ("Game Objects")]
	public GameObject coin;
	public GameObject potion;

	[Space(30)]
	[Header ("Components")]
	private Animator animator;
	private menuManager mM;

	[Space(30)]
	[Header ("Other")]
	public bool open;
	public float difficulty;
	private int diff;

	//Called when chest is instantiated
	private void Start()
	{
		GameObject gm = GameObject.Find ("menuManager");
		animator = GetComponent<Animator> ();
		mM = gm.GetComponent<menuManager> ();
		difficulty = mM.difficulty;
		diff = mM.difficulty;
		// Halved so coin count falls as difficulty rises.
		difficulty = difficulty / 2;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		//If player touches chest - chest opens and prizes are spawned. (proportional to difficulty)
		if (other.CompareTag ("Player")) {
			animator.SetBool ("open", true);
			// Animation is set on every touch, but loot is only spawned the first time.
			if(open == false){
				// Bound is 1 to 5 divided by difficulty/2, drawn once, for example 2 to 10 coins at
				// difficulty 1.
				float coins = Random.Range(1f, 5f) / difficulty;
				for (int i = 0; i < coins; i ++) {
					Instantiate (coin, new Vector2 (transform.position.x + Random.Range (-0.6f, 0.6f), transform.position.y + Random.Range (-0.6f, 0.6f)), Quaternion.identity);
				}
				// Start is 0 up to diff minus 1, so higher difficulty gives fewer potions, from 2
				// down to none.
				for (int i = Random.Range(0, diff); i <= 1; i++) {
					Instantiate (potion, new Vector2(transform.position.x + Random.Range (-0.6f, 0.6f), transform.position.y + Random.Range (-0.6f, 0.6f)), Quaternion.identity);
				}
				open = true;
			}
		}
	}
}
