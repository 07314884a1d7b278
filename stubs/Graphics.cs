// A stand-in for the Unity engine: sprites, animators and UI parts hold their values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Animator : Component
    {
        private static readonly List<string> triggers = new List<string>();

        /// <summary>
        /// Returns the name's position in a shared list, by order of first use, unlike Unity, which
        /// hashes the name.
        /// </summary>
        public static int StringToHash(string name)
        {
            if (!triggers.Contains(name))
            {
                triggers.Add(name);
            }
            return triggers.IndexOf(name);
        }

        public void SetTrigger(string name) => Engine.Fire(this, name);

        public void SetTrigger(int id) => Engine.Fire(this, triggers[id]);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class Text : Component
    {
        public string text { get; set; } = "";
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text { get; set; } = "";

        public Color color { get; set; } = Color.white;
    }
}
