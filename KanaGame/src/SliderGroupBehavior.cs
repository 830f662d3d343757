using UnityEngine;

/// <summary>
/// Holds references to the label and the slider so the layout can find the slider component.
/// </summary>
public class SliderGroupBehavior : MonoBehaviour
{   
    public GameObject text;
    public GameObject slider;

	// Use this for initialization
	void Start()
    {
        
	}
	
	// Update is called once per frame
	void Update()
    {
        
	}
}
