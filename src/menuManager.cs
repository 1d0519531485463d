using UnityEngine;
using UnityEngine.SceneManagement;

public class menuManager : MonoBehaviour
{
    public GameObject mM; //the menuManager ref
    public int difficulty = 2; //the difficulty

    // Start is called before the first frame update
    void Start()
    {
        // Keeping this object across scene loads lets mapCreator read the chosen difficulty after
        // the game scene loads.
        DontDestroyOnLoad(mM); //don't destroy this gameobject
    }

    // Update is called once per frame
    void Update()
    {

    }
}
