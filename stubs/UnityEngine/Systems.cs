// Stand-in for the Unity engine, not Unity's code: time, input, immediate-mode buttons, scene loads,
// quitting and the inspector attributes, with only the members that the game's scripts use.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.Now;
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Screen
    {
        public static int width => 800;
    }

    public static class Application
    {
        public static void Quit() => Engine.Quitted = true;
    }

    /// <summary>Keys go by Unity's names, held and released by the host.</summary>
    public static class Input
    {
        public static bool GetKey(string name) => Engine.held.Contains(name);
        public static bool GetKeyDown(string name) => Engine.pressed.Contains(name);
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && (GetKey("left ctrl") || GetKey("mouse 0"));
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && (GetKeyDown("left ctrl") || GetKeyDown("mouse 0"));

        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? Axis("right", "d", "left", "a") : Axis("up", "w", "down", "s");
        }

        static float Axis(string plus, string plus2, string minus, string minus2)
        {
            return (GetKey(plus) || GetKey(plus2) ? 1 : 0) - (GetKey(minus) || GetKey(minus2) ? 1 : 0);
        }
    }

    public static class GUI
    {
        /// <summary>Draws nothing: records the label and is true in the frame after the host clicked it.</summary>
        public static bool Button(Rect position, string text)
        {
            Engine.drawing.Add(text);
            return Engine.clicked == text;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.loading = sceneName;
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert { }
}
