/*
 * Shows the lifetime death count stored in PlayerPrefs under AllDies; AddDie bumps the shared
 * static count and writes it to disk at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class DieStat : MonoBehaviour
{
    Text text;

    static int allDies;

    void Start()
    {
        text = GetComponent<Text>();
        allDies = PlayerPrefs.GetInt("AllDies");
        text.text = "" + allDies;
    }

    public static void AddDie()
    {
        allDies += 1;
        PlayerPrefs.SetInt("AllDies", allDies);
        PlayerPrefs.Save();
    }
}
