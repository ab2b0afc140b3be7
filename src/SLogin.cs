/*
 * Activates Google Play Games as the social platform at Start and signs in, ignoring the result.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class SLogin : MonoBehaviour
{
    void Start()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => { });
    }
}
