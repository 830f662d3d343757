using UnityEngine;

public class SliderButtonBehavior : MonoBehaviour
{
    /// <summary>
    /// Raised on both press and drag, so the slider follows the pointer while held.
    /// </summary>
    public event OnSliderButtonPressed OnSliderButtonPressed;

	// Use this for initialization
	void Start()
    {
        
	}
	
	// Update is called once per frame
	void Update()
    {
        
	}

    void OnMouseDown()
    {
        if (OnSliderButtonPressed != null)
        {
            OnSliderButtonPressed();
        }
    }

    void OnMouseDrag()
    {
        if (OnSliderButtonPressed != null)
        {
            OnSliderButtonPressed();
        }      
    }
}
