/*
 * Waits delayTime seconds of scaled time, then loads the Main Menu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
    public float delayTime = 1f;

    void Start()
    {
        StartCoroutine("Load");
    }

    private IEnumerator Load()
    {
        yield return new WaitForSeconds(delayTime);
        SceneManager.LoadScene("Main Menu");
    }
}
