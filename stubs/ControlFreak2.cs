// Stand-in for the ControlFreak2 touch input layer: a small working replacement of the calls the
// game makes (keys, touches and the fire button), reading the engine stand-in's Input.
using System.Linq;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKeyDown(KeyCode key) => Input.GetKeyDown(key);
        public static bool GetKeyUp(KeyCode key) => Input.GetKeyUp(key);
        public static bool GetButtonDown(string buttonName) => Input.GetButtonDown(buttonName);
        public static int touchCount => Input.touchCount;
        public static InputRig.Touch[] touches =>
            Input.touches.Select(t => new InputRig.Touch { position = t.position, phase = t.phase }).ToArray();
    }

    public class InputRig
    {
        public struct Touch
        {
            public Vector2 position;
            public TouchPhase phase;
        }
    }
}
