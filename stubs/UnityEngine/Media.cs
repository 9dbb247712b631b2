// A stand-in for the Unity engine, not Unity: cameras, animators, UI groups, sound sources that
// play nothing, assets read from the Resources folder, waits and the editor's attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public bool GetBool(string name)
        {
            return triggers.Contains(name);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string name;

        public AnimatorStateInfo(string name)
        {
            this.name = name;
        }

        public bool IsName(string name)
        {
            return this.name == name;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads what the Resources folder beside the program holds: a .txt as a TextAsset, a .wav
        /// as an AudioClip (named, not decoded), a .prefab as a GameObject outside the scene with
        /// the components that its YAML names; null when there is none.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".txt"))
            {
                return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            }
            if (File.Exists(file + ".wav"))
            {
                return new AudioClip { name = name };
            }
            if (!File.Exists(file + ".prefab"))
            {
                return null;
            }
            GameObject prefab = new GameObject(name);
            Engine.roots.Remove(prefab.transform);
            string[] lines = File.ReadAllLines(file + ".prefab");
            for (int i = 1; i < lines.Length; i++)
            {
                string type = lines[i].TrimEnd(':');
                if (lines[i - 1].StartsWith("--- ") && type != "GameObject" && !type.EndsWith("Transform"))
                {
                    prefab.AddComponent(Type.GetType("UnityEngine." + type, true));
                }
            }
            return prefab;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}
