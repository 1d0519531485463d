using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Easy difficulty button: sets difficulty 1 and loads the first level.
/// </summary>
public class easy : MonoBehaviour
{
    private AudioSource aS;
    private menuManager mM;
	public GameObject cam;

	//Called when game first loads
	private void Start()
	{
        GameObject gm = GameObject.Find("menuManager");
        aS = gm.GetComponent<AudioSource>();
        mM = gm.GetComponent<menuManager>();
	}

	//Called when easy difficulty is clicked
	private void OnMouseDown()
	{
        cam.transform.position = new Vector3(-45.5f, 17f, -5); //Puts the view back normal
        mM.difficulty = 1; //difficulty is set
        // Muted before loading, since the menu manager's audio source carries over into play.
        aS.mute = true; //audioSource is muted
        SceneManager.LoadScene ("scene1"); //Loads game level 1
	}
}
