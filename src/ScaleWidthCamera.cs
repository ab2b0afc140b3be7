/*
 * On screens up to 1920 pixels wide, sets the orthographic size so targetWidth fits: 1280x720
 * gives a height of 1091 and a size of 1091/256/2 ≈ 2.13.
 */
using UnityEngine;

public class ScaleWidthCamera : MonoBehaviour
{
    public int targetWidth = 1940;
    public float pixelsToUnits = 256;

    void Start()
    {
        if (Screen.width <= 1920)
        {
            int height = Mathf.RoundToInt((float)targetWidth / Screen.width * Screen.height);
            GetComponent<Camera>().orthographicSize = height / pixelsToUnits / 2;
        }
    }
}
