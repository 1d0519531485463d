/*
 * Quits the application when an object named Quit is clicked.
 */
using UnityEngine;

public class quit : MonoBehaviour {

	void OnMouseDown()
    {
        if (this.name == "Quit")
        {
            Application.Quit();
        }
    }
}
