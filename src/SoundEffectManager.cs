/*
 * Plays match sound effects through a single instance held in a static field: the first object to
 * wake claims it, and later copies destroy their game object. On start it stops the background
 * music and starts the crowd loop. Each play method checks the sound setting first; the stop
 * methods don't, so a sound can still be stopped after sound is turned off. One-shot clips play
 * through the object's own AudioSource.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundEffectManager : MonoBehaviour {

    public AudioSource crowdSoundBG;
    public AudioSource crowdCheeringVictory;
    public AudioSource heartBeatSound;
    public AudioClip bellSoundClip;
    public AudioClip[] deathSoundClip;

    private static SoundEffectManager mInstance = null;
    public static SoundEffectManager instance
    {
        get
        {
            return mInstance;
        }
    }

    public void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
        else
        {
            Debug.Log("DESTROY");
            Destroy(gameObject);
        }
    }

    void Start()
    {
        BackgroundMusicController.instance.stop();
        playCrowdSoundBG();
    }

    void Update()
    {

    }

    public void playCrowdSoundBG()
    {
        if (ControllerScript.isSoundOn())
        {
            crowdSoundBG.Play();
        }
    }

    public void stopCrowdSoundBG()
    {
        crowdSoundBG.Stop();
    }

    public void playBellSoundClip()
    {
        if (ControllerScript.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(bellSoundClip);
        }
    }

    public void playCrowdCheeringVictory()
    {
        if (ControllerScript.isSoundOn())
        {
            crowdCheeringVictory.Play();
        }
    }

    public void playHeartBeatSound()
    {
        if (ControllerScript.isSoundOn())
        {
            heartBeatSound.Play();
        }
    }

    public void stopHeartBeatSound()
    {
        heartBeatSound.Stop();
    }

    public void playPlayerDeathSound()
    {
        if (ControllerScript.isSoundOn())
        {
            // The crowd cheer runs on its own source alongside the one-shot death clip played
            // below.
            playCrowdCheeringSound();
            // Integer Random.Range excludes the upper bound, so with three clips the index is 0, 1
            // or 2.
            int index = Random.Range(0, deathSoundClip.Length);
            GetComponent<AudioSource>().PlayOneShot(deathSoundClip[index]);
        }
    }

    void playCrowdCheeringSound()
    {
        if (ControllerScript.isSoundOn())
        {
            crowdCheeringVictory.Play();
        }
    }
}
