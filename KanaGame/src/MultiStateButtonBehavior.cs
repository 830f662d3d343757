/*
 * Flips a two-faced tile through a cycle of option strings on each tap. The front and back texts
 * hold the current option and the next one, swapped according to which face is up, so the face
 * shown by the 180-degree turn carries the next option. When the turn ends, OnCompleteTurn flips
 * isFaceUp, moves selectedOption on and rewrites both texts for the next turn.
 */
using UnityEngine;

/// <summary>
/// A behavior that toggles between a set of options
/// </summary>
public class MultiStateButtonBehavior : MonoBehaviour
{
    public GameObject tile;
    public GameObject frontText;
    public GameObject backText;
    public int selectedOption;
    public string[] options;
    public AudioSource tapAudio;
    /// <summary>
    /// Stays true for the whole turn, so taps during the animation are ignored.
    /// </summary>
    public bool isAnimating;
    public bool isFaceUp = true;
    private float duration = 0.60f;
    
    // Use this for initialization
    void Start()
    {
        UpdateOptions();
    }
    
    // Touch events
    void OnMouseUpAsButton()
    {
        if(!isAnimating)
        {
            tapAudio.Play();
            TurnAnimated();
        }
    }
    
    //  PRIVATE
    private void UpdateOptions()
    {
        // With three options and selectedOption 2, next wraps to 0. options must not be empty,
        // because GetNextOption takes a modulo by its length.
        int next = GetNextOption();
        
        string frontOption = string.Empty;
        string backOption = string.Empty;
        
        if (isFaceUp)
        {
            frontOption = options[selectedOption];
            backOption = options[next];
        }
        else
        {
            backOption = options[selectedOption];
            frontOption = options[next];
        }                    
        
        DynamicText frontText = this.frontText.GetComponent<DynamicText>();
        frontText.serializedText = frontOption;
        // SetText is fed the just-assigned serializedText, which keeps both fields in step.
        frontText.SetText(frontText.serializedText);
        
        DynamicText backText = this.backText.GetComponent<DynamicText>();
        backText.serializedText = backOption;
        backText.SetText(backText.serializedText);
    }
    
    private int GetNextOption()
    {
        return (selectedOption + 1) % options.Length;
    }
    
    // ANIMATIONS
    
    private void TurnAnimated()
    {
        isAnimating = true;
        if (isFaceUp)
        {
            // A turn from the face-up side first snaps the local rotation to zero, so the 180
            // degrees are added to an exact starting angle.
            gameObject.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        // iTween calls oncomplete by name on the oncompletetarget object, which is how the private
        // OnCompleteTurn gets reached.
        object [] args = new object[]
        {
            "x", 180.0f,
            "islocal", true,
            "time", duration,
            "easetype", iTween.EaseType.easeOutBack,
            "oncomplete", "OnCompleteTurn",
            "oncompletetarget", this.gameObject
        };
        iTween.RotateAdd(gameObject, iTween.Hash(args));
    }
    
    private void OnCompleteTurn()
    {
        isAnimating = false;
        // Flipping isFaceUp before UpdateOptions makes the newly visible face keep the option it
        // already shows, while the hidden face gets the one after it.
        isFaceUp = !isFaceUp;
        selectedOption = GetNextOption();
        UpdateOptions();
    }
}
