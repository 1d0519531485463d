using UnityEngine;

/// <summary>
/// Moves the given camera back to the main menu view when this object is clicked.
/// </summary>
public class back : MonoBehaviour
{
    public GameObject cam;

    //Called when camera is clicked, changes to a view of the main menu.
    void OnMouseDown()
    {
        cam.transform.position = new Vector3(0, 0, -5);
    }
}
