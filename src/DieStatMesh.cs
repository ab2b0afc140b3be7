/*
 * Shows the saved death count on a TextMesh once at Start; it does not refresh afterwards.
 */
using UnityEngine;

public class DieStatMesh : MonoBehaviour
{
    TextMesh countText;

    void Start()
    {
        countText = GetComponent<TextMesh>();
        countText.text = "" + SaveLoadManager.Instance.deaths;
    }
}
