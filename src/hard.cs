using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Hard difficulty button: sets difficulty 3 and loads the first level.
/// </summary>
public class hard : MonoBehaviour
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

    //Called when hard difficulty is clicked
    private void OnMouseDown()
    {
        cam.transform.position = new Vector3(-45.5f, 17f, -5); //Puts the view back normal
        // 3 is the highest value, giving the most boss health and minions and the fewest coins.
        mM.difficulty = 3; //difficulty is set
        aS.mute = true; //audioSource is muted
        SceneManager.LoadScene("scene1"); //Loads game level 1
    }
}
