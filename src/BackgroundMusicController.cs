using UnityEngine;

/// <summary>
/// Plays the menu music or the crowd on its object's AudioSource.
/// </summary>
public class BackgroundMusicController : MonoBehaviour
{
    public AudioClip CrowedSound;
    public AudioClip BMSound;

    public static BackgroundMusicController instance;

    void Awake()
    {
        instance = this;
    }

    public void play()
    {
        if (ControllerScript.isSoundOn())
        {
            GetComponent<AudioSource>().Play();
        }
    }

    public void stop()
    {
        GetComponent<AudioSource>().Stop();
    }
}
