/*
 * On first launch only, picks the localization from the device's system language and records
 * FirstLaunch so the check does not run again. Each branch sets a localization name and the same
 * key; a device language with no branch gets English.
 */
using UnityEngine;
using SunCubeStudio.Localization;

public class SystemLanguage : MonoBehaviour
{
    void Start()
    {
        // HasKey is the only guard. Every branch below sets the key to 1, so this body runs once
        // per set of saved preferences.
        if (!PlayerPrefs.HasKey("FirstLaunch"))
        {
            // ToString gives the enum member name, so each test compares against names such as
            // Russian or ChineseSimplified. The enum type would need full qualification here,
            // because SystemLanguage inside this class names the class itself.
            if (Application.systemLanguage.ToString() == "Russian")
            {
                LocalizationService.Instance.Localization = "Russian";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Belarusian")
            {
                // Belarusian devices get the Russian localization.
                LocalizationService.Instance.Localization = "Russian";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Bulgarian")
            {
                LocalizationService.Instance.Localization = "Bulgarian";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Czech")
            {
                LocalizationService.Instance.Localization = "Czech";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Dutch")
            {
                // For most branches the localization name equals the enum name. Adding a language
                // means one more branch with its name and the same SetInt.
                LocalizationService.Instance.Localization = "Dutch";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Finnish")
            {
                LocalizationService.Instance.Localization = "Finnish";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "French")
            {
                LocalizationService.Instance.Localization = "French";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "German")
            {
                LocalizationService.Instance.Localization = "German";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Greek")
            {
                LocalizationService.Instance.Localization = "Greek";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Polish")
            {
                LocalizationService.Instance.Localization = "Polish";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Portuguese")
            {
                LocalizationService.Instance.Localization = "Portuguese";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Spanish")
            {
                LocalizationService.Instance.Localization = "Spanish";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Turkish")
            {
                LocalizationService.Instance.Localization = "Turkish";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Ukrainian")
            {
                // The value set is the string Ukranian; it has to match the localization service's
                // name exactly.
                LocalizationService.Instance.Localization = "Ukranian";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "ChineseSimplified")
            {
                // Only ChineseSimplified is matched; Chinese and ChineseTraditional fall through
                // to the English default.
                LocalizationService.Instance.Localization = "ChineseSimplified";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Hungarian")
            {
                LocalizationService.Instance.Localization = "Hungarian";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Italian")
            {
                LocalizationService.Instance.Localization = "Italian";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Japanese")
            {
                LocalizationService.Instance.Localization = "Japanese";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Korean")
            {
                LocalizationService.Instance.Localization = "Korean";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else
            {
                // Any language not listed, including Unknown, ends up with English.
                LocalizationService.Instance.Localization = "English";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
        }
    }
}
