// Stand-in for the Unity engine's UI and scene management, and the empty namespace that
// ItemFactory.cs names. Buttons have no event system: the scene builder wires onClick.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    public class Button : Behaviour
    {
        public SpriteState spriteState;
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame, through the builder registered in Engine.scenes.</summary>
        public static void LoadScene(string name) => Engine.pendingScene = name;
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    class Unused { }
}
