/*
 * Checks SaveLoadManager's save file and the counters built on it: migration from older
 * PlayerPrefs keys, reset, the single instance, and score and death display. Launch(false)
 * relaunches on the same data folder, so a second load reads what the first wrote.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SaveTests : GameTest
{
    private static string SaveFile => Path.Combine(Application.persistentDataPath, "SaveData.dat");

    [Fact]
    public void WithNoFileTheOldKeysAreTakenAndWrittenThenTheFileIsLoaded()
    {
        // With no save file, the older keys seed the data and the file is written at once.
        // levelSelectPosition and gamepadVibration start at 0 and true.
        PlayerPrefs.SetInt("OpenLevel", 3);
        PlayerPrefs.SetInt("CurrentScore", 50);
        PlayerPrefs.SetInt("CurrentDies", 7);
        SaveLoadManager save = Add<SaveLoadManager>();
        Assert.Equal((3, 50, 7, 0, true), (save.openLevel, save.score, save.deaths, save.levelSelectPosition, save.gamepadVibration));
        Assert.True(File.Exists(SaveFile));

        save.levelSelectPosition = 4;
        save.gamepadVibration = false;
        // After a reset and relaunch, progress reads 1, 0 and 0, while position 4 and vibration
        // off survive. The key set to 9 is ignored because the file now exists.
        save.ResetSaveData();
        Launch(false);
        PlayerPrefs.SetInt("OpenLevel", 9);
        save = Add<SaveLoadManager>();
        Assert.Equal((1, 0, 0, 4, false), (save.openLevel, save.score, save.deaths, save.levelSelectPosition, save.gamepadVibration));
    }

    [Fact]
    public void ASecondInstanceDestroysItselfAcrossASceneLoadToo()
    {
        SaveLoadManager first = Add<SaveLoadManager>();
        SaveLoadManager second = Add<SaveLoadManager>();
        // The handler adds another manager on every scene load. That one must also be gone a frame
        // later, with the first still alive as Instance.
        SceneManager.sceneLoaded += scene => second = Add<SaveLoadManager>();
        Frames(1);
        Assert.True(second == null);
        SceneManager.LoadScene("Main Menu");
        Frames(1);
        Assert.True(second == null);
        Assert.False(first == null);
        Assert.Same(first, SaveLoadManager.Instance);
    }

    [Fact]
    public void ScoreStartsFromTheSaveAndAddPointsShows()
    {
        Add<SaveLoadManager>().score = 40;
        Text text = Add<Text>();
        text.gameObject.AddComponent<ScoreManager>();
        Frames(1);
        Assert.Equal("40", text.text);
        // AddPoints is static, and the text shows 45 from the next frame.
        ScoreManager.AddPoints(5);
        Frames(1);
        Assert.Equal("45", text.text);
    }

    [Fact]
    public void DeathCountersShowTheKeyAndTheSave()
    {
        PlayerPrefs.SetInt("AllDies", 3);
        Add<SaveLoadManager>().deaths = 9;
        Text text = Add<Text>();
        text.gameObject.AddComponent<DieStat>();
        TextMesh mesh = Add<TextMesh>();
        mesh.gameObject.AddComponent<DieStatMesh>();
        Frames(1);
        // DieStat shows the AllDies key, while DieStatMesh shows the saved deaths.
        Assert.Equal(("3", "9"), (text.text, mesh.text));
        DieStat.AddDie();
        // AddDie raises the key to 4, which holds after a relaunch on the same folder.
        Launch(false);
        Assert.Equal(4, PlayerPrefs.GetInt("AllDies"));
    }
}
