using UnityEngine;

/// <summary>
/// Setups the volume of an AudioSource
/// </summary>
public class AudioSetupBehavior : MonoBehaviour
{
    public bool isMusic;
    
    // Use this for initialization
    void Start()
    {
        SetupVolume();
    }
    
    void SetupVolume()
    {
        // Settings are read once at start, so later changes do not reach sources that already
        // exist.
        Settings settings = Settings.LoadSettings();
        AudioSource[] audios = GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            // Music and effects volumes come from separate settings; isMusic picks one for every
            // child source.
            audios[i].volume = isMusic ? settings.Music : settings.Sfx;
        }
    }
}
