/*
 * Sets the light bar of each DualShock 4 assigned to player 0 to dS4LightColor, once at Start;
 * joysticks connected later are not recolored.
 */
using Rewired;
using Rewired.ControllerExtensions;
using UnityEngine;

public class DS4 : MonoBehaviour
{
    public Color32 dS4LightColor;

    Player playerRew;

    void Awake()
    {
        playerRew = ReInput.players.GetPlayer(0);
    }

    void Start()
    {
        for (int i = 0; i < playerRew.controllers.Joysticks.Count; i++)
        {
            DualShock4Extension ds4 = playerRew.controllers.Joysticks[i].GetExtension<DualShock4Extension>();
            if (ds4 == null) continue;
            ds4.SetLightColor(dS4LightColor);
        }
    }
}
