/*
 * Holds the score in a static field seeded from SaveLoadManager at Start; AddPoints adds to it,
 * and Update redraws the Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static int score;
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();
        score = SaveLoadManager.Instance.score;
    }

    private void Update()
    {
        text.text = score.ToString();
    }

    public static void AddPoints(int pointsToAdd)
    {
        score += pointsToAdd;
    }
}
