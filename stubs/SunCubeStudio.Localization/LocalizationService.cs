// Replacement for a third-party localization asset (SunCubeStudio.Localization): it holds the
// current localization's name and keeps it across launches in PlayerPrefs.
using UnityEngine;

namespace SunCubeStudio.Localization
{
    public class LocalizationService
    {
        public static LocalizationService Instance { get; } = new LocalizationService();

        public string Localization
        {
            get => PlayerPrefs.GetString("Localization");
            set => PlayerPrefs.SetString("Localization", value);
        }
    }
}
