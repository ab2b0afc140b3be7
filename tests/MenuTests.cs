/*
 * Drives the menu scripts by building the main menu through Menu(), calling button handlers
 * directly and reading back the active scene name, the shown panel, the localization or the saved
 * keys. Menu() hand-wires the holders and slider listeners that a scene would otherwise supply.
 * Timed checks step frames around a delay, and the language tests relaunch to see what persists.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using SunCubeStudio.Localization;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    private static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>The main menu scene: its four panels, the main one shown, and sliders wired to the volume handlers.</summary>
    private static MenuManager Menu()
    {
        // The save manager is created first, for handlers such as Play that read
        // SaveLoadManager.Instance.
        Add<SaveLoadManager>("Save");
        MenuManager menu = Add<MenuManager>("Menu");
        menu.mainMenuHolder = new GameObject("Main");
        menu.optionsMenuHolder = new GameObject("Options");
        menu.creditsMenuHolder = new GameObject("Credits");
        menu.languageMenuHolder = new GameObject("Language");
        // This leaves only the Main holder active before any test switches panels.
        menu.MainMenu();
        menu.musicMixer = new AudioMixer();
        menu.sfxMixer = new AudioMixer();
        menu.musicSlider = Add<Slider>();
        menu.sfxSlider = Add<Slider>();
        // The listeners go through onValueChanged, so only a change in a slider's value reaches
        // MusicVolume or SFXVolume.
        menu.musicSlider.onValueChanged.AddListener(menu.MusicVolume);
        menu.sfxSlider.onValueChanged.AddListener(menu.SFXVolume);
        return menu;
    }

    /// <summary>
    /// Joins the names of active holders with commas: one name when exactly one panel shows, an
    /// empty string when none does.
    /// </summary>
    private static string Shown(MenuManager menu) =>
        string.Join(",", new[] { menu.mainMenuHolder, menu.optionsMenuHolder, menu.creditsMenuHolder, menu.languageMenuHolder }
            .Where(h => h.activeInHierarchy).Select(h => h.name));

    [Fact]
    public void SplashLoadsMainMenuOnceItsDelayHasPassed()
    {
        Add<SplashScreen>().delayTime = 1;
        // With a 1 s delay and 0.5 s frames, nothing is loaded after 1 s (the scene name is still
        // empty), and Main Menu is loaded by 1.5 s.
        Frames(2, 0.5f);
        Assert.Equal("", Scene);
        Frames(1, 0.5f);
        Assert.Equal("Main Menu", Scene);
    }

    [Fact]
    public void PanelsShowOneHolderAndCancelReturnsToMain()
    {
        MenuManager menu = Menu();
        menu.OptionsMenu();
        Assert.Equal("Options", Shown(menu));
        menu.LanguageMenu();
        Assert.Equal("Language", Shown(menu));
        menu.MainMenu();
        Assert.Equal("Main", Shown(menu));
        menu.Credits();
        Assert.Equal("Credits", Shown(menu));
        // Cancel, pressed while credits show and time is stopped, goes back to Main and sets the
        // time scale back to 1.
        Time.timeScale = 0;
        Input.PressButton("UICancel");
        Frames(1);
        Assert.Equal("Main", Shown(menu));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PlayLoadsTheSelectedLevelOnlyPastTheFirst()
    {
        // With openLevel 1, Play ignores selectLevel and opens the tutorial. With 2 it opens the
        // selected Level 5. Each pass builds a new menu.
        foreach ((int openLevel, string scene) in new[] { (1, "Mobile Tutorial"), (2, "Level 5") })
        {
            MenuManager menu = Menu();
            menu.selectLevel = "Level 5";
            SaveLoadManager.Instance.openLevel = openLevel;
            menu.Play();
            Frames(1);
            Assert.Equal(scene, Scene);
        }
    }

    [Fact]
    public void NextLoadsTheNextLevel()
    {
        MobileNext next = Add<MobileNext>();
        next.nextLevel = "Level 3";
        next.Next();
        Frames(1);
        Assert.Equal("Level 3", Scene);
    }

    [Fact]
    public void QuitEndsTheApplication()
    {
        bool quit = false;
        // Quit is observed through the Application.quitting event.
        Application.quitting += () => quit = true;
        Menu().Quit();
        Assert.True(quit);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        // URL and Twitter are observed through what opening an address writes to the console. The
        // output is captured and restored before the assertions.
        StringWriter output = new StringWriter();
        TextWriter standard = Console.Out;
        Console.SetOut(output);
        Menu().URL();
        Menu().Twitter();
        Console.SetOut(standard);
        Assert.Contains("http://steamcommunity.com/sharedfiles/filedetails/?id=628344112", output.ToString());
        Assert.Contains("https://twitter.com/example_dev", output.ToString());
    }

    [Fact]
    public void LanguageButtonSetsTheLocalizationAndShowsOptions()
    {
        MenuManager menu = Menu();
        menu.LanguageMenu();
        menu.LanguageButton("German");
        Assert.Equal("German", LocalizationService.Instance.Localization);
        Assert.Equal("Options", Shown(menu));
    }

    [Fact]
    public void FirstLaunchPicksTheDeviceLanguageAndALaterLaunchKeepsTheChosenOne()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            // Each pair is a fresh launch: Russian and Belarusian devices both get Russian, a
            // Ukrainian one gets Ukranian as spelled there, and Swedish falls back to English.
            foreach ((string device, string localization) in new[] { ("ru-RU", "Russian"), ("be-BY", "Russian"), ("uk-UA", "Ukranian"), ("sv-SE", "English") })
            {
                Launch(true);
                CultureInfo.CurrentUICulture = new CultureInfo(device);
                Add<SystemLanguage>();
                Frames(1);
                Assert.Equal(localization, LocalizationService.Instance.Localization);
            }
            // German is chosen, the app quits, and a relaunch on the same data folder keeps
            // German. The device is still Swedish, which on its own would give English.
            Menu().LanguageButton("German");
            Application.Quit();
            Launch(false);
            Add<SystemLanguage>();
            Frames(1);
            Assert.Equal("German", LocalizationService.Instance.Localization);
        }
        finally
        {
            // Restores the culture so later tests do not run under the last one set.
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void VolumeSlidersStartAtTheSavedValuesAndSetMixerAndKeys()
    {
        // Only the music key is saved, so the SFX slider has no key and starts at -20.
        PlayerPrefs.SetFloat("MyMusicVolume", -5);
        MenuManager menu = Menu();
        Frames(1);
        Assert.Equal(-5, menu.musicSlider.value);
        Assert.Equal(-20, menu.sfxSlider.value);
        // Setting the slider fires SFXVolume, which sets the mixer's sfxVol and saves MySFXVolume.
        // The music mixer already holds -5 from its slider changing from 0 to -5 at start.
        menu.sfxSlider.value = -30;
        Assert.True(menu.sfxMixer.GetFloat("sfxVol", out float sfx));
        Assert.Equal(-30, sfx);
        Assert.Equal(-30, PlayerPrefs.GetFloat("MySFXVolume"));
        Assert.True(menu.musicMixer.GetFloat("musicVol", out float music));
        Assert.Equal(-5, music);
    }
}
