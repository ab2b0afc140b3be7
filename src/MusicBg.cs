/*
 * Plays the musicbg clips as an endless loop that survives scene loads, keeping one instance as a
 * singleton. Start picks a random index, and Playlist polls the AudioSource, loading the next clip
 * whenever the current one has stopped.
 */
using System.Collections;
using UnityEngine;

public class MusicBg : MonoBehaviour
{
    private static MusicBg instance = null;

    public static MusicBg Instance
    {
        get
        {
            return instance;
        }
    }

    private AudioSource source;

    public AudioClip[] musicbg;

    private int clipIndex;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
        source = GetComponent<AudioSource>();
    }

    void Start()
    {
        // Nothing is playing yet, so the first clip heard is the one after clipIndex. With 3 clips
        // and clipIndex = 2, playback starts at musicbg[0].
        clipIndex = Random.Range(0, musicbg.Length);
        StartCoroutine("Playlist");
    }

    IEnumerator Playlist()
    {
        while(true)
        {
            // WaitForSeconds uses scaled time, so the check stops while timeScale is 0. The
            // half-second poll can leave up to that long between tracks.
            yield return new WaitForSeconds(.5f);
            if (!source.isPlaying)
            {
                // Wraps to 0 after the last clip: with 3 clips the index runs 0, 1, 2, 0.
                if(clipIndex != musicbg.Length - 1)
                {
                    clipIndex++;
                    source.clip = musicbg[clipIndex];
                    source.Play();
                }
                else
                {
                    clipIndex = 0;
                    source.clip = musicbg[clipIndex];
                    source.Play();
                }
            }
        }
    }
}
