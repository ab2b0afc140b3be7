// The start: does Unity's part for the game's scripts on the stand-ins in stubs/. It builds each
// scene as Unity would load it, runs frames, gives a short fixed input and prints what a player sees.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

internal static class Program
{
    private static readonly Rewired.Player input = Rewired.ReInput.players.GetPlayer(0);
    /// <summary>
    /// Set by Build on each Main Menu load and used from the "open options" step on, which throws
    /// if the splash has not loaded Main Menu by then.
    /// </summary>
    private static MenuManager menu;
    private static PauseMenu pause;
    private static Text score;
    private static bool quit;

    private static void Main()
    {
        // Application.Quit saves PlayerPrefs and then raises quitting; from then on Step runs no
        // more actions or frames.
        Application.quitting += () => quit = true;
        // Raised inside Engine.Frame after the old scene's objects are killed, so Build adds the
        // new objects at the end of that frame and their Start runs in the next one.
        SceneManager.sceneLoaded += scene => Build(scene.name);
        // This only records the name; nothing is built until the first Engine.Frame, which the
        // launch step runs.
        SceneManager.LoadScene("Splash");
        Step("launch", 1, () => { });
        Step("wait for the splash", 15, () => { });
        Step("open options", 1, () => menu.OptionsMenu());
        Step("set music volume -10", 1, () => menu.musicSlider.value = -10);
        // PressButton marks the button down for frameCount + 1, the single frame this step runs:
        // at frame 20 it reads down only on frame 21.
        Step("cancel", 1, () => input.PressButton("UICancel"));
        Step("play", 2, () => menu.Play());
        // The axis stays at 1 until set again, so the player is still running right during the
        // jump and pause steps.
        Step("run right", 5, () => input.SetAxis("Move Horizontal", 1));
        Step("jump", 1, () => input.PressButton("Jump"));
        Step("pause", 2, () => input.PressButton("Pause"));
        Step("resume", 1, () => pause.Resume());
        Step("quit to the main menu", 2, () => pause.Quit());
        Step("quit", 1, () => menu.Quit());
    }

    private static void Step(string name, int frames, Action act)
    {
        if (quit) return;
        act();
        for (int i = 0; i < frames && !quit; i++) Engine.Frame(0.1f);
        Console.WriteLine($"{name}: scene '{SceneManager.GetActiveScene().name}'" + (quit ? ", quit" : ""));
        // The implicit bool is also false for a destroyed object, so once Main Menu is unloaded
        // this block is skipped even though menu still holds a reference.
        if (menu)
        {
            GameObject[] holders = { menu.mainMenuHolder, menu.optionsMenuHolder, menu.creditsMenuHolder, menu.languageMenuHolder };
            // First throws if none of the four panels is active in the hierarchy; -20 is shown
            // while MyMusicVolume has never been stored.
            Console.WriteLine($"  panel {holders.First(h => h.activeInHierarchy).name}, music volume {PlayerPrefs.GetFloat("MyMusicVolume", -20)}");
        }
        PlayerController player = UnityEngine.Object.FindObjectOfType<PlayerController>();
        if (player)
        {
            Vector2 velocity = player.GetComponent<Rigidbody2D>().velocity;
            // A negative x scale counts as facing left; pause and score come from the same Build
            // branch as the player, so they are set whenever a player is found.
            Console.WriteLine($"  player velocity ({velocity.x}, {velocity.y}), facing {(player.transform.localScale.x < 0 ? "left" : "right")}, "
                + $"grounded {player.GetComponent<Animator>().GetBool("Grounded")}, paused {pause.isPaused}, score {score.text}");
        }
    }

    /// <summary>
    /// Any other name, such as the "Level Select" that pause.levelSelect names, builds nothing.
    /// AddComponent runs Awake at once, so fields set after it reach the scripts only from Start
    /// on.
    /// </summary>
    private static void Build(string scene)
    {
        if (scene == "Splash")
        {
            new GameObject("Splash").AddComponent<SplashScreen>().gameObject.AddComponent<SystemLanguage>();
        }
        else if (scene == "Main Menu")
        {
            new GameObject("Save").AddComponent<SaveLoadManager>();
            menu = new GameObject("Menu").AddComponent<MenuManager>();
            menu.selectLevel = "Level 1";
            menu.mainMenuHolder = new GameObject("Main");
            menu.optionsMenuHolder = new GameObject("Options");
            menu.creditsMenuHolder = new GameObject("Credits");
            menu.languageMenuHolder = new GameObject("Language");
            menu.MainMenu();
            menu.musicMixer = new AudioMixer();
            menu.sfxMixer = new AudioMixer();
            menu.musicSlider = new GameObject("Music Slider").AddComponent<Slider>();
            menu.sfxSlider = new GameObject("SFX Slider").AddComponent<Slider>();
            menu.musicSlider.onValueChanged.AddListener(menu.MusicVolume);
            menu.sfxSlider.onValueChanged.AddListener(menu.SFXVolume);
            AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
            music.clip = AudioClip.Create("Theme", 60 * 44100, 2, 44100, false);
            music.gameObject.AddComponent<Music>();
            new GameObject("Music Bg").AddComponent<AudioSource>().gameObject.AddComponent<MusicBg>().musicbg =
                new[] { "Track 1", "Track 2" }.Select(track => AudioClip.Create(track, 90 * 44100, 2, 44100, false)).ToArray();
        }
        else if (scene == "Mobile Tutorial" || scene == "Level 1")
        {
            GameObject ground = new GameObject("Ground") { layer = 8 };
            ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
            GameObject body = new GameObject("Player");
            body.transform.position = new Vector3(0, 0.9f, 0);
            body.AddComponent<Rigidbody2D>();
            body.AddComponent<Animator>();
            PlayerController player = body.AddComponent<PlayerController>();
            player.moveSpeed = 5;
            player.jumpHeight = 12;
            // 1 << 8 = 256, a mask with only bit 8 set, which matches the Ground object's layer 8.
            player.whatIsGround = 1 << 8;
            pause = new GameObject("Pause Menu").AddComponent<PauseMenu>();
            pause.pauseMenuCanvas = new GameObject("Pause Canvas");
            pause.mainMenu = "Main Menu";
            pause.levelSelect = "Level Select";
            score = new GameObject("Score").AddComponent<Text>();
            score.gameObject.AddComponent<ScoreManager>();
            new GameObject("Spikes").AddComponent<Animator>().gameObject.AddComponent<SpikesPlatform>();
            new GameObject("Saw").AddComponent<Rigidbody2D>().gameObject.AddComponent<SawRotation>().rotationSpeed = 180;
        }
    }
}
