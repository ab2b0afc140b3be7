/*
 * Keeps one music player alive across scenes. The first instance survives loads and starts its
 * AudioSource, and any later copy destroys itself in Start. Pause and Play control that source.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public static Music instance = null;

    private void Start()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            Debug.Log("One Music Destroyed");
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
        GetComponent<AudioSource>().Play();
    }

    public void Pause()
    {
        GetComponent<AudioSource>().Pause();
    }

    public void Play()
    {
        GetComponent<AudioSource>().Play();
    }
}
