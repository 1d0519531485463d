using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Normal difficulty button: sets difficulty 2 and loads the first level.
/// </summary>
public class normal : MonoBehaviour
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

    //Called when normal difficulty is clicked
	private void OnMouseDown()
	{
        cam.transform.position = new Vector3(-45.5f, 17f, -5); //Puts the view back normal
        // Enemy health, boss spawns and chest loot all scale with this value.
        mM.difficulty = 2; //difficulty is set
        aS.mute = true; //audioSource is muted
        SceneManager.LoadScene ("scene1"); //Loads game level 1
	}
}
