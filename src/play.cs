using UnityEngine;

public class play : MonoBehaviour
{
    public GameObject cam; //the main menu camera reference

    //used to move the main menu camera to the settings area once play is pressed.
    private void OnMouseDown()
    {
        // The position is fixed, so moving the settings area in the scene requires changing these
        // numbers.
        cam.transform.position = new Vector3(0f, 20.885f, -5f);
    }
}
