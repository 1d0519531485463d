using UnityEngine;

/// <summary>
/// Moves the given camera to the how-to-play view when this object is clicked.
/// </summary>
public class howToPlay : MonoBehaviour
{
    public GameObject cam;

    //Called when camera is clicked, changes to how-to-play screen
    void OnMouseDown()
    {
        cam.transform.position = new Vector3(-38.2f, 0, -5);
    }
}
