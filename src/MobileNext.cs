/*
 * Button handler that loads the scene whose name is set in nextLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MobileNext : MonoBehaviour
{
    public string nextLevel;

    public void Next()
    {
        SceneManager.LoadScene(nextLevel);
    }
}
