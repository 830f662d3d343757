/*
 * Saves a screenshot named scr.png whenever this object's collider is clicked.
 */
using UnityEngine;

public class ScreenshotMaker : MonoBehaviour {

    private void OnMouseDown()
    {
        print("Making screenshot...");
        Application.CaptureScreenshot("scr.png");
    }
}
