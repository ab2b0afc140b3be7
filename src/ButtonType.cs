/*
 * Swaps this object's sprite to match the input device player 0 used last: keyboard art, DualShock
 * 4 art, or generic gamepad art. Update polls Rewired each frame and remembers the last device
 * name, so the sprite is only reassigned when the device changes.
 */
using UnityEngine;
using Rewired;

public class ButtonType : MonoBehaviour
{
    public Sprite controllerButton, dualshockButton, keyboardButton;

    private SpriteRenderer startSprite;

    private Rewired.Player player;

    /// <summary>
    /// Name of the device seen on the previous frame. It is null until the first input, so the
    /// first keyboard or joystick seen sets a sprite.
    /// </summary>
    private string oldController;

    private void Awake()
    {
        player = ReInput.players.GetPlayer(0);
        startSprite = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        // Null before any input, in which case the sprite set in the editor stays.
        Controller c = player.controllers.GetLastActiveController();
        if (c != null)
        {
            switch (c.type)
            {
                case ControllerType.Keyboard:
                    if (oldController != c.name)
                    {
                        startSprite.sprite = keyboardButton;
                    }
                    break;
                case ControllerType.Joystick:
                    if (oldController != c.name)
                    {
                        // Exact name match: a joystick reporting any other name gets the generic
                        // sprite.
                        if (c.name == "Sony DualShock 4")
                        {
                            startSprite.sprite = dualshockButton;
                        }
                        else
                        {
                            startSprite.sprite = controllerButton;
                        }
                    }
                    break;
            }
            // Recorded for every controller type, including the mouse, which the switch ignores,
            // so coming back from the mouse reassigns the sprite.
            oldController = c.name;
        }
    }
}
