using UnityEngine;
using System;

/// <summary>
/// A generic behavior that scales its holding GameObject when the user touches it,
/// then restores its scale when released.
/// </summary>
public class ButtonBehavior : MonoBehaviour
{
    public event ButtonClicked OnClick;

    /// <summary>
    /// Taken once in Start; if the scale is changed later, UpdateLayout must be called again or the
    /// press restores the old size.
    /// </summary>
    private Vector3 originalScale;
    public float scaleRatio = 0.75f;
    public float scaleDuration = 0.3f;
	
    // Use this for initialization
    void Start()
    {
        UpdateLayout();             
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }
    
	void OnMouseDown()
	{
	    ScaleDown();
	}
	
	void OnMouseUp()
	{
	    ResetScale();
	}
	
	/// <summary>
	/// Fires only when the release lands on the same collider that was pressed, unlike OnMouseUp.
	/// </summary>
	void OnMouseUpAsButton()
	{
	    if (OnClick != null)
	    {
            OnClick(gameObject, EventArgs.Empty); 	        
	    }
	}
	
    // PUBLIC
    public void UpdateLayout()
    {        
        originalScale = transform.localScale;
    }
    
    // PRIVATE
    private void ScaleDown ()
    {
        iTween.ScaleTo(gameObject, originalScale * scaleRatio, scaleDuration);
    }
    
    private void ResetScale()
    {
        iTween.ScaleTo(gameObject, originalScale, scaleDuration);
    }
}
