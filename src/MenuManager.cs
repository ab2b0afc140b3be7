/*
 * Drives the main menu. Each panel button shows one of four panels and hides the others, Play
 * picks the tutorial or level select from saved progress, and the volume sliders feed two audio
 * mixers and PlayerPrefs. Update also restores normal time and lets the cancel input return to the
 * main panel. Play relies on SaveLoadManager.Instance having loaded progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;
using SunCubeStudio.Localization;
using Rewired;

public class MenuManager : MonoBehaviour
{
    [Header("Main Menu")]
    public GameObject mainMenuHolder;
    public GameObject optionsMenuHolder;
    public GameObject creditsMenuHolder;
    public GameObject languageMenuHolder;

    [Header("Player Progress")]
    public string selectLevel;

    [Header("Options Menu")]
    public Toggle fullscreenToggle;
    public Toggle vSyncToggle;
    public Toggle gamepadVibrationToggle;

    Resolution[] resolutions;
    private int selectedRes;
    public Text resText;

    [Header("Music and Sound")]
    public AudioMixer musicMixer;
    public AudioMixer sfxMixer;
    public Slider musicSlider;
    public Slider sfxSlider;

    [Header("Resolution Buttons")]
    public Button leftResolutionButton;
    public Button rightResolutionButton;

    private Player playerRew;

    private void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    private void Start()
    {
        // -20 is used until a slider has been moved once; MusicVolume and SFXVolume write these
        // same keys.
        musicSlider.value = PlayerPrefs.GetFloat("MyMusicVolume", -20f);
        sfxSlider.value = PlayerPrefs.GetFloat("MySFXVolume", -20f);
    }

    private void Update()
    {
        // A level left through the pause menu keeps timeScale at 0 across the scene load, so it is
        // reset here every frame.
        Time.timeScale = 1;

        // Cancel from any sub-panel goes straight back to the main panel.
        if (playerRew.GetButtonDown("UICancel"))
        {
            mainMenuHolder.SetActive(true);
            creditsMenuHolder.SetActive(false);
            optionsMenuHolder.SetActive(false);
            languageMenuHolder.SetActive(false);
        }
    }

    public void Play()
    {
        // PUT THE LEVEL NAME IN INSPECTOR
        if (SaveLoadManager.Instance.openLevel > 1)
        {
            SceneManager.LoadScene(selectLevel);
        }
        else
        {
            SceneManager.LoadScene("Mobile Tutorial");
        }
    }

    public void Quit()
    {
        Debug.Log("GAME EXITED");
        // Application.Quit is ignored in the editor; the log shows the call happened.
        Application.Quit();
    }

    public void OptionsMenu()
    {
        mainMenuHolder.SetActive(false);
        creditsMenuHolder.SetActive(false);
        optionsMenuHolder.SetActive(true);
        languageMenuHolder.SetActive(false);
    }

    public void Credits()
    {
        mainMenuHolder.SetActive(false);
        optionsMenuHolder.SetActive(false);
        creditsMenuHolder.SetActive(true);
        languageMenuHolder.SetActive(false);
    }

    public void MainMenu()
    {
        optionsMenuHolder.SetActive(false);
        creditsMenuHolder.SetActive(false);
        mainMenuHolder.SetActive(true);
        languageMenuHolder.SetActive(false);
    }

    public void LanguageMenu()
    {
        optionsMenuHolder.SetActive(false);
        creditsMenuHolder.SetActive(false);
        mainMenuHolder.SetActive(false);
        languageMenuHolder.SetActive(true);
    }

    public void URL()
    {
        Debug.Log("Переход по ссылке");
        Application.OpenURL("http://steamcommunity.com/sharedfiles/filedetails/?id=628344112");
    }

    public void Twitter()
    {
        Debug.Log("TWITTER");
        Application.OpenURL("https://twitter.com/example_dev");
    }

    public void LanguageButton(string language)
    {
        // Returns to the options panel rather than the main one.
        LocalizationService.Instance.Localization = language;
        optionsMenuHolder.SetActive(true);
        languageMenuHolder.SetActive(false);
    }

    public void MusicVolume(float musicLvl)
    {
        // musicVol must be an exposed parameter on the music mixer; the value is also stored so
        // Start can restore the slider next time.
        musicMixer.SetFloat("musicVol", musicLvl);
        PlayerPrefs.SetFloat("MyMusicVolume", musicLvl);
    }

    public void SFXVolume(float sfxLvl)
    {
        sfxMixer.SetFloat("sfxVol", sfxLvl);
        PlayerPrefs.SetFloat("MySFXVolume", sfxLvl);
    }
}
