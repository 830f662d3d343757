using UnityEngine;

/// <summary>
/// Behavior for a group of MultiStateButtons
/// </summary>
public class MultiStateButtonGroupBehavior : MonoBehaviour
{
    public GameObject text;
    public GameObject button;
    
    // Use this for initialization
    void Start()
    {
   
    }
    
    // Update is called once per frame
    void Update()
    {
    }
}
