// Stand-in for Rewired, the input system over devices, not rebuilt: the host sets player 0's
// buttons and axes, attaches its controllers and says which was active last.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick }

    public class Controller
    {
        public ControllerType type { get; }

        public string name { get; }

        public Controller(ControllerType type, string name)
        {
            this.type = type;
            this.name = name;
        }
    }

    /// <summary>A pad; only one named "Sony DualShock 4" has a DualShock4Extension.</summary>
    public class Joystick : Controller
    {
        private readonly float[] levels, stops;
        private readonly object extension;

        public bool supportsVibration { get; }

        public int vibrationMotorCount => levels.Length;

        public Joystick(string name, bool supportsVibration, int vibrationMotorCount) : base(ControllerType.Joystick, name)
        {
            this.supportsVibration = supportsVibration;
            levels = new float[vibrationMotorCount];
            stops = new float[vibrationMotorCount];
            if (name == "Sony DualShock 4") extension = new ControllerExtensions.DualShock4Extension();
        }

        /// <summary>The motor runs at motorLevel for duration seconds of unscaled time.</summary>
        public void SetVibration(int motorIndex, float motorLevel, float duration)
        {
            levels[motorIndex] = motorLevel;
            stops[motorIndex] = Time.unscaledTime + duration;
        }

        public float GetVibration(int motorIndex) => Time.unscaledTime < stops[motorIndex] ? levels[motorIndex] : 0;

        public T GetExtension<T>() where T : class => extension as T;
    }

    public class Player
    {
        private readonly Dictionary<string, int> downFrames = new Dictionary<string, int>();
        private readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public ControllerHelper controllers { get; } = new ControllerHelper();

        /// <summary>True only on the frame the button goes down.</summary>
        public bool GetButtonDown(string actionName) => downFrames.TryGetValue(actionName, out int frame) && frame == Time.frameCount;

        public float GetAxisRaw(string actionName) => axes.GetValueOrDefault(actionName);

        /// <summary>For the host: the button goes down on the next frame.</summary>
        public void PressButton(string actionName) => downFrames[actionName] = Time.frameCount + 1;

        /// <summary>For the host: the axis holds value until set again.</summary>
        public void SetAxis(string actionName, float value) => axes[actionName] = value;

        public class ControllerHelper
        {
            private readonly List<Controller> attached = new List<Controller>();
            private Controller lastActive;

            public IList<Joystick> Joysticks => attached.OfType<Joystick>().ToList();

            public void AddController(Controller controller, bool removeFromOtherPlayers) => attached.Add(controller);

            public Controller GetLastActiveController() => lastActive;

            /// <summary>For the host: the controller the player used last.</summary>
            public void SetLastActiveController(Controller controller) => lastActive = controller;
        }
    }

    public static class ReInput
    {
        public static PlayerHelper players { get; internal set; } = new PlayerHelper();

        public class PlayerHelper
        {
            private readonly Player player = new Player();

            public Player GetPlayer(int playerId) => player;
        }
    }
}

namespace Rewired.ControllerExtensions
{
    public class DualShock4Extension
    {
        private Color32 lightColor;

        public void SetLightColor(Color32 color) => lightColor = color;

        public Color32 GetLightColor() => lightColor;
    }
}
