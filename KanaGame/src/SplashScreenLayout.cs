/*
 * Arranges the splash scene once at start: a one-pixel-per-unit orthographic camera, blossom
 * emitters at the top corners, and the title centred and scaled to the screen width. The particle
 * systems are advanced ahead of time so petals are already spread, and then a screenshot of the
 * frame is written to splash_scr.png.
 */
using UnityEngine;

public class SplashScreenLayout : MonoBehaviour
{
    /// <summary>
    /// This ratio equals particleUIRatio on the settings screen, so the emitters here get the same
    /// scale there.
    /// </summary>
    const float uiRatio = 0.0013020834f; // in respect to the width of the screen
    const float particleRatio = 0.01953125f; // in respect to the width of the screen

    public Transform title;
    
    public Transform cherryBlossoms;
    public Transform cherryPetals;

    float screenW;
    float screenH;

	// Use this for initialization
	void Start()
    {
        AdjustCamera();
        UpdateParticlesLayout();
        UpdateTitleLayout();

        print("Making screenshot...");
        // Runs after layout and pre-simulation, so the image shows the arranged scene.
        Application.CaptureScreenshot("splash_scr.png");
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void AdjustCamera()
    {
        Camera cam = Camera.main;
        // Half the screen height as the orthographic size makes one world unit one pixel, centred
        // on the origin.
        cam.orthographicSize = Screen.height * 0.5f;
        screenW = cam.pixelWidth;
        screenH = cam.pixelHeight;
    }

    private void UpdateParticlesLayout()
    {
        float particleX = screenW * 0.25f;
        float particleY = screenH * 0.5f;
        float particleZ = 400;
        Vector3 particleScale = new Vector3(1, 1, 1);

        cherryBlossoms.transform.localPosition = new Vector3(particleX, particleY, particleZ);
        cherryBlossoms.transform.localScale = particleScale * uiRatio * screenW;
        cherryBlossoms.particleSystem.startSize = screenW * particleRatio;

        cherryPetals.transform.localPosition = new Vector3(-particleX, particleY, particleZ);
        cherryPetals.transform.localScale = particleScale * uiRatio * screenW;
        cherryPetals.particleSystem.startSize = screenW * particleRatio;

        // Advancing both systems by 20 seconds fills the screen with petals instead of starting
        // empty.
        cherryBlossoms.particleSystem.Simulate(20);
        cherryPetals.particleSystem.Simulate(20);

    }

    private void UpdateTitleLayout()
    {
        float titleX = 0;
        float titleY = 0;
        float titleZ = 0;
        title.localPosition = new Vector3(titleX, titleY, titleZ);
        // The title sits at the origin, which the camera setup makes the screen centre.
        title.localScale = new Vector3(1, 1, 1) * screenW * uiRatio;
    }
}
