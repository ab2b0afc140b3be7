/*
 * Pause state for a level: the pause button flips isPaused, and Update pushes that flag each frame
 * into the pause canvas, Time.timeScale and whether the PlayerController runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

public class PauseMenu : MonoBehaviour
{
    public string mainMenu, levelSelect;

    public bool isPaused;

    public GameObject pauseMenuCanvas;

    private PlayerController player;

    private Player playerRew;

    private void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    void Start()
    {
        // Expects a PlayerController in the scene when the menu starts.
        player = FindObjectOfType<PlayerController>();
        isPaused = false;
    }

    void Update()
    {
        if (isPaused)
        {
            pauseMenuCanvas.SetActive(true);
            Time.timeScale = 0f;
            player.enabled = false;
        }
        else
        {
            pauseMenuCanvas.SetActive(false);
            Time.timeScale = 1f;
            player.enabled = true;
        }

        // Checked after the state is applied, so a toggle takes effect on the next frame; Update
        // keeps running while timeScale is 0.
        if (playerRew.GetButtonDown("Pause"))
        {
            isPaused = !isPaused;
        }
    }

    public void Resume()
    {
        isPaused = false;
    }

    public void LevelSelect()
    {
        SceneManager.LoadScene(levelSelect);
    }

    public void Quit()
    {
        SceneManager.LoadScene(mainMenu);
    }
}
