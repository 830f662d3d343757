/*
 * Keeps a slider's knob position and its numeric value in step. The knob's x position within the
 * box collider's width maps linearly to crtValue between minValue and maxValue. Clicks on the
 * track, and presses or drags on the knob forwarded by its event, move the knob to the pointer and
 * recompute the value. UpdateCursor does the reverse, placing the knob from crtValue.
 */
using UnityEngine;

public class SliderBehavior : MonoBehaviour
{   
    public GameObject bar;
    public GameObject button;
    public AudioSource tapAudio;
    public float minValue = 0;
    public float maxValue = 1;
    public float crtValue = 0.25f;

	// Use this for initialization
	void Start()
    {
        SliderButtonBehavior behaviour = button.GetComponent<SliderButtonBehavior>();
        behaviour.OnSliderButtonPressed += this.OnSliderButtonPressed;
        UpdateCursor();
	}
	
	// Update is called once per frame
	void Update()
    {
        
	}

    void OnMouseDown() 
    {
        Vector3 mouse = Input.mousePosition;
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(mouse);
        // Converts the pointer into the slider's local space so it can be clamped against the
        // collider's half-width.
        Vector3 localPoint = transform.InverseTransformPoint(worldPoint);

        Vector3 pos = button.transform.localPosition;
        float halfX = GetComponent<BoxCollider>().size.x * 0.5f;

        float clampedX = Mathf.Clamp(localPoint.x, -halfX, halfX);
        button.transform.localPosition = new Vector3(clampedX, pos.y, pos.z);

        UpdateCrtValue();
        // Drags call this too, so only a press plays the tap.
        if (Input.GetMouseButtonDown(0))
            tapAudio.Play();
    }

    void UpdateCrtValue()
    {
        Vector3 pos = button.transform.localPosition;
        float halfX = GetComponent<BoxCollider>().size.x * 0.5f;

        // Maps x from [−halfX, halfX] to [0, 1] and then into the range. With halfX 5, a knob at x
        // 0 gives 0.5, and at x −5 gives minValue.
        float newCrtValue = 0.5f * (pos.x + halfX) / halfX;
        newCrtValue = minValue + newCrtValue * (maxValue - minValue);
        crtValue = Mathf.Clamp(newCrtValue, minValue, maxValue);
    }

    public void UpdateCursor()
    {
        Vector3 pos = button.transform.localPosition;
        float halfX = GetComponent<BoxCollider>().size.x * 0.5f;

        float newCursorValue = (crtValue - minValue) / (maxValue - minValue);
        // This is the inverse of UpdateCrtValue; crtValue 0.25 on the range 0..1 with halfX 5 puts
        // the knob at x −2.5.
        float clampedX = Mathf.Clamp(-halfX + newCursorValue * 2 * halfX, -halfX, halfX);
        button.transform.localPosition = new Vector3(clampedX, pos.y, pos.z);
    }

    void OnSliderButtonPressed()
    {
        // Knob presses and drags reuse the track-click handling, so the knob follows the pointer.
        OnMouseDown();
    }
}
