// Stand-in for Google Play Games (GooglePlayGames), a sign-in service, not rebuilt: there is no
// sign-in service here, so its sign-in always answers false.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>Makes Play Games Social's active platform.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;

        public bool authenticated => false;

        public void Authenticate(Action<bool> callback) => callback(false);
    }
}
