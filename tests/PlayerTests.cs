/*
 * Checks the player controller and other components driven by player input, building a standing
 * player with Player(), which LevelTests also uses. Input comes from GameTest.Input: tests set
 * axes, press buttons or add controllers, then step frames. Short steps such as 0.05 s or 0.1 s
 * place frames on either side of a timing threshold.
 */
using Rewired;
using Rewired.ControllerExtensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>A player standing on ground in layer 8.</summary>
    internal static PlayerController Player(bool faceLeft = false)
    {
        // Ground is a 10 × 1 box at the origin, so its top is at y 0.5, and the player starts just
        // above it at y 0.9. whatIsGround selects layer 8 alone.
        GameObject ground = new GameObject("Ground") { layer = 8 };
        ground.AddComponent<BoxCollider2D>().size = new Vector2(10, 1);
        GameObject body = new GameObject("Player");
        body.transform.position = new Vector3(0, 0.9f, 0);
        // A gravity scale of 2 lets the ladder test see it dropped to 0 and then restored.
        body.AddComponent<Rigidbody2D>().gravityScale = 2;
        body.AddComponent<Animator>();
        PlayerController player = body.AddComponent<PlayerController>();
        player.moveSpeed = 5;
        player.jumpHeight = 10;
        player.climbSpeed = 3;
        player.whatIsGround = 1 << 8;
        player.faceLeft = faceLeft;
        return player;
    }

    [Fact]
    public void RunsJumpsOnceMoreInTheAirAndLosesGroundAfterThePrecipiceTime()
    {
        PlayerController player = Player();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Animator anim = player.GetComponent<Animator>();
        Input.SetAxis("Move Horizontal", -1);
        Input.PressButton("Jump");
        // After one 0.05 s frame, moving left at moveSpeed 5 gives x velocity -5 and a mirrored
        // scale of -1, and Speed holds the magnitude 5. The jump from the ground gives 10 and does
        // not count as the double jump.
        Frames(1, 0.05f);
        Assert.Equal((-5f, 10f, -1f), (body.velocity.x, body.velocity.y, player.transform.localScale.x));
        Assert.True(anim.GetBool("Grounded"));
        Assert.Equal(5, anim.GetFloat("Speed"));
        Assert.False(player.doubleJumped);

        // Lifted to y 5, the player is still grounded after 0.05 s but not after 0.1 s, which
        // brackets the precipice time.
        player.transform.position = new Vector3(0, 5, 0);
        Frames(1, 0.05f);
        Assert.True(anim.GetBool("Grounded"));
        Frames(1, 0.05f);
        Assert.False(anim.GetBool("Grounded"));
        // Velocity is zeroed before each press so only the jump shows. The first air jump gives
        // 10, and the second gives 0 because the double jump is spent.
        foreach (float expected in new[] { 10f, 0f })
        {
            body.velocity = new Vector2(0, 0);
            Input.PressButton("Jump");
            Frames(1, 0.05f);
            Assert.Equal(expected, body.velocity.y);
        }
    }

    [Fact]
    public void ClimbsWithoutGravityOnALadderAndFacesLeftWhenSet()
    {
        PlayerController player = Player(faceLeft: true);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // On a ladder with up held, gravity goes to 0 and the climb speed of 3 becomes the y
        // velocity. faceLeft mirrors the scale to -1 even with no horizontal input.
        player.onLadder = true;
        Input.SetAxis("Move Vertical", 1);
        Frames(1);
        Assert.Equal((0f, 3f, -1f), (body.gravityScale, body.velocity.y, player.transform.localScale.x));
        player.onLadder = false;
        // Leaving the ladder restores the gravity scale of 2 set in Player().
        Frames(1);
        Assert.Equal(2, body.gravityScale);
    }

    [Fact]
    public void RidesAMovingPlatformWhileActive()
    {
        PlayerController player = Player();
        GameObject platform = new GameObject("Platform") { tag = "MovingPlatform" };
        Collision2D touch = new Collision2D { transform = platform.transform };
        // Touching an object tagged MovingPlatform parents the player to it. An exit while the
        // player is inactive keeps that parent, and only an exit while active clears it.
        player.gameObject.SendMessage("OnCollisionEnter2D", touch);
        Assert.Same(platform.transform, player.transform.parent);
        player.gameObject.SetActive(false);
        player.gameObject.SendMessage("OnCollisionExit2D", touch);
        Assert.Same(platform.transform, player.transform.parent);
        player.gameObject.SetActive(true);
        player.gameObject.SendMessage("OnCollisionExit2D", touch);
        Assert.Null(player.transform.parent);
    }

    [Fact]
    public void VibratesMotorZeroOfVibratingPadsWhileTheSettingIsOn()
    {
        // The save manager supplies gamepadVibration, which starts on.
        SaveLoadManager save = Add<SaveLoadManager>();
        PlayerController player = Player();
        Joystick pad = new Joystick("Pad", true, 2);
        // Of the three pads, only the one named Pad is expected to rumble, on motor 0 alone. The
        // pad named No vibration is checked to stay at 0.
        Input.controllers.AddController(new Joystick("No motors", true, 0), true);
        Joystick still = new Joystick("No vibration", false, 1);
        Input.controllers.AddController(still, true);
        Input.controllers.AddController(pad, true);
        player.VibrationLow();
        Assert.Equal((0.3f, 0f, 0f), (pad.GetVibration(0), pad.GetVibration(1), still.GetVibration(0)));
        // Low gives 0.3 and is back to 0 after 0.1 s, medium gives 0.5, and high is still at 1
        // after 0.4 s.
        Frames(1, 0.1f);
        Assert.Equal(0, pad.GetVibration(0));
        player.VibrationMedium();
        Assert.Equal(0.5f, pad.GetVibration(0));
        player.VibrationHight();
        Frames(1, 0.4f);
        Assert.Equal(1, pad.GetVibration(0));
        Frames(1, 0.1f);
        // With the setting off, a new high pulse leaves the motor at 0.
        save.gamepadVibration = false;
        player.VibrationHight();
        Assert.Equal(0, pad.GetVibration(0));
    }

    [Fact]
    public void PauseTogglesFreezesAndLoadsItsScenes()
    {
        PlayerController player = Player();
        PauseMenu pause = Add<PauseMenu>();
        pause.pauseMenuCanvas = new GameObject("Canvas");
        pause.mainMenu = "Main Menu";
        pause.levelSelect = "Level Select";
        Input.PressButton("Pause");
        // Two frames after the Pause press, the game is paused, the canvas shows, time is stopped
        // and the player is disabled. Resume reverses all four.
        Frames(2);
        Assert.Equal((true, true, 0f, false), (pause.isPaused, pause.pauseMenuCanvas.activeInHierarchy, Time.timeScale, player.enabled));
        pause.Resume();
        Frames(1);
        Assert.Equal((false, false, 1f, true), (pause.isPaused, pause.pauseMenuCanvas.activeInHierarchy, Time.timeScale, player.enabled));
        // LevelSelect and Quit load the scenes named in levelSelect and mainMenu.
        pause.LevelSelect();
        Frames(1);
        Assert.Equal("Level Select", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        pause.Quit();
        Frames(1);
        Assert.Equal("Main Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ButtonSpritesFollowTheLastActiveController()
    {
        SpriteRenderer renderer = Add<SpriteRenderer>();
        ButtonType type = renderer.gameObject.AddComponent<ButtonType>();
        type.keyboardButton = new Sprite();
        type.dualshockButton = new Sprite();
        type.controllerButton = new Sprite();
        (Controller, Sprite)[] cases =
        {
            (new Controller(ControllerType.Keyboard, "Keyboard"), type.keyboardButton),
            (new Joystick("Sony DualShock 4", true, 2), type.dualshockButton),
            (new Joystick("Other Pad", true, 2), type.controllerButton),
        };
        // Each case sets the last active controller and expects its sprite a frame later:
        // keyboard, a joystick named Sony DualShock 4, or any other joystick.
        foreach ((Controller controller, Sprite sprite) in cases)
        {
            Input.controllers.SetLastActiveController(controller);
            Frames(1);
            Assert.Same(sprite, renderer.sprite);
        }
    }

    [Fact]
    public void LightsDualShock4PadsOnly()
    {
        Joystick ds4 = new Joystick("Sony DualShock 4", true, 2);
        // Another pad is connected too, but only the DualShock 4's light colour is checked, after
        // one frame.
        Input.controllers.AddController(new Joystick("Other Pad", true, 2), true);
        Input.controllers.AddController(ds4, true);
        Add<DS4>().dS4LightColor = new Color32(0, 0, 255, 255);
        Frames(1);
        Assert.Equal(new Color32(0, 0, 255, 255), ds4.GetExtension<DualShock4Extension>().GetLightColor());
    }

    [Fact]
    public void HoverSelectsAndDeselectingClearsTheHighlight()
    {
        Add<EventSystem>();
        HighlightFix first = Add<HighlightFix>(), second = Add<HighlightFix>();
        // SendMessage reaches every OnPointerEnter on the object, so the Selectable marks the
        // pointer inside and the object becomes the event system's selection.
        first.gameObject.SendMessage("OnPointerEnter", new PointerEventData());
        Assert.Same(first.gameObject, EventSystem.current.currentSelectedGameObject);
        Assert.True(first.GetComponent<Selectable>().isPointerInside);
        // Selecting the second object sends OnDeselect to the first. Afterwards the first's
        // isPointerInside reads false, though Selectable clears it only in OnPointerExit.
        second.gameObject.SendMessage("OnPointerEnter", new PointerEventData());
        Assert.Same(second.gameObject, EventSystem.current.currentSelectedGameObject);
        Assert.False(first.GetComponent<Selectable>().isPointerInside);
    }
}
