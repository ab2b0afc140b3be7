/*
 * Keeps player progress and the vibration setting in one persistent singleton, stored as JSON in
 * SaveData.dat under the persistent data path. Awake loads the file, building it from older
 * PlayerPrefs values when it is missing. Other scripts read the fields through Instance, which is
 * null until this Awake has run.
 */
using System.IO;
using UnityEngine;

public class SaveLoadManager : MonoBehaviour
{
    private static SaveLoadManager instance = null;

    public static SaveLoadManager Instance
    {
        get
        {
            return instance;
        }
    }

    [Header("STATISTICS")]
    public int openLevel;
    public int levelSelectPosition;
    public int score;
    public int deaths;

    [Header("SETTINGS")]
    public bool gamepadVibration;

    private void Awake()
    {
        // A copy from a reloaded scene destroys itself, so the first instance's values stay.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;

        DontDestroyOnLoad(gameObject);

        LoadFile();
    }

    public void SaveFile()
    {
        PlayerData data = new PlayerData();
        data.myLevel = openLevel;
        data.myPosition = levelSelectPosition;
        data.myScore = score;
        data.myDeaths = deaths;
        data.myVibration = gamepadVibration;

        // Overwrites the whole file with all five fields on each call.
        File.WriteAllText(Application.persistentDataPath + "/SaveData.dat", JsonUtility.ToJson(data));
    }

    public void LoadFile()
    {
        if (File.Exists(Application.persistentDataPath + "/SaveData.dat"))
        {
            PlayerData data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/SaveData.dat"));

            openLevel = data.myLevel;
            levelSelectPosition = data.myPosition;
            score = data.myScore;
            deaths = data.myDeaths;
            gamepadVibration = data.myVibration;
        }
        else
        {
            Debug.LogWarning("FILE NOT EXIST! UPLOAD PLAYER PREFS TO FILE!");
            
            // Defaults for a player with no saved keys: level 1, score 0, no deaths.
            openLevel = PlayerPrefs.GetInt("OpenLevel", 1);
            score = PlayerPrefs.GetInt("CurrentScore", 0);
            deaths = PlayerPrefs.GetInt("CurrentDies", 0);

            levelSelectPosition = 0;
            gamepadVibration = true;
            // Writing the file now means later launches take the JSON branch.
            SaveFile();
        }
    }

    public void ResetSaveData()
    {
        // levelSelectPosition and gamepadVibration keep their values.
        openLevel = 1;
        score = 0;
        deaths = 0;
        SaveFile();
    }
}

/// <summary>
/// Serializable with public fields so JsonUtility writes and reads each one.
/// </summary>
[System.Serializable]
internal class PlayerData
{
    public int myLevel;
    public int myPosition;
    public int myScore;
    public int myDeaths;
    public bool myVibration;
}
