/*
 * Plays background music from a clip list. When the current clip ends, Update waits about three
 * seconds, then starts the next clip, wrapping to the first after the last. At Start, the saved
 * music status decides whether to play or mute.
 */
using UnityEngine;

public class GameMusicManager : MonoBehaviour {

    public AudioClip[] audios_music;
    private AudioSource audioSource;
    private int musicIndex = 0;

    private int interval = 0;
    private float time_current;
    private float time_previous;

    private bool musicEndMark = false;

    
    // Use this for initialization
    void Start () {
        audioSource = GetComponent<AudioSource>();
        if (GameDataManager.GetMusicStatus() == 0)
        {
            PlayBackgroundMusic();
        }
        else if (GameDataManager.GetMusicStatus() == 1)
        {
            StopBackgroundMusic();
        }
    }

    public void PlayBackgroundMusic()
    {
        audioSource.mute = false;
        interval = 0;
        musicEndMark = false;
        time_current = Time.time;
        time_previous = time_current;

        // Playback always starts at index 9, so audios_music needs at least ten clips.
        musicIndex = 9;
        audioSource.clip = audios_music[musicIndex];
        audioSource.Play();
    }

    public void PlayOneMusicInSeconds()
    {
        Invoke("PlayOneMusic", 3.0f);
    }

    void Update()
    {
        // musicEndMark ensures that the end of a clip starts the countdown only once, rather than
        // on every frame while the source is stopped.
        if (audioSource.isPlaying == false && musicEndMark == false)
        {
            interval = 3;
            musicEndMark = true;
        }
        if (interval > 0)
        {
            time_current = Time.time;
            // Counts down one step per elapsed second, so with interval 3 the next clip starts
            // about three seconds after the last one ended.
            if (Mathf.Abs(time_current - time_previous) >= 1.0f)
            {
                time_previous = time_current;

                interval--;

                if (interval <= 0)
                {
                    musicIndex++;
                    if (musicIndex >= audios_music.Length)
                    {
                        musicIndex = 0;
                    }
                    GetComponent<AudioSource>().clip = audios_music[musicIndex];
                    GetComponent<AudioSource>().Play();
                    musicEndMark = false;
                }
            }
        }
    }

    public void StopBackgroundMusic()
    {
        // Muting leaves the source playing, so the clip rotation in Update keeps running silently.
        audioSource.mute = true;
    }

    public void PlaySound(int index)
    {
        audioSource.clip = audios_music[index];
        audioSource.Play();
    }
}
