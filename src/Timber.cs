/*
 * Spins the object about z at rotationSpeed degrees per second unless the scene's PauseMenu
 * reports paused; it searches for that menu every frame.
 */
using UnityEngine;

public class Timber : MonoBehaviour
{
    public int rotationSpeed;

    void Update()
    {
        if (FindObjectOfType<PauseMenu>().isPaused)
        {
            transform.Rotate(new Vector3(0, 0, 0));
        }
        else
        {
            transform.Rotate(new Vector3(0, 0, Time.deltaTime * rotationSpeed));
        }
    }
}
