// Stand-in for the Unity engine's audio, animator and PlayerPrefs (UnityEngine): sounds and triggers are reported as lines, PlayerPrefs live in a JSON file.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float tone = 1;

        public float pitch
        {
            get => tone;
            set
            {
                if (clip != null && value != tone)
                {
                    Engine.heard.Add($"{gameObject.name}: pitch {value:0.0#}");
                }
                tone = value;
            }
        }

        /// <summary>
        /// Only records a line in Engine.heard, as PlayOneShot does; Unity plays the clip.
        /// </summary>
        public void Play() => Engine.heard.Add($"{gameObject.name}: {clip.name}");

        public void PlayOneShot(AudioClip clip) => Engine.heard.Add($"{gameObject.name}: {clip.name} (pitch {pitch:0.00})");
    }

    public static class AudioListener
    {
        /// <summary>
        /// A plain field with no effect here; in Unity it sets the global volume.
        /// </summary>
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public Dictionary<string, (string message, float length)> clipEvents = new Dictionary<string, (string, float)>();
        string pending;
        double at;

        public void SetTrigger(string name)
        {
            Engine.heard.Add($"{gameObject.name}: {name}");
            if (clipEvents.TryGetValue(name, out var clipEvent))
            {
                pending = clipEvent.message;
                at = Engine.time + clipEvent.length;
            }
        }

        void Update()
        {
            if (pending != null && Engine.time >= at - 1e-6)
            {
                var message = pending;
                pending = null;
                gameObject.components.ForEach(c => Engine.Send(c, message));
            }
        }
    }

    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.json";
        static string loadedPath;
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Load()
        {
            if (loadedPath != path)
            {
                prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                loadedPath = path;
            }
            return prefs;
        }

        public static string GetString(string key) => Load().GetValueOrDefault(key, "");

        public static int GetInt(string key) => int.Parse(Load().GetValueOrDefault(key, "0"));

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        /// <summary>
        /// Writes the file on every set, where Unity saves on quit or PlayerPrefs.Save.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Load()[key] = value;
            File.WriteAllText(path, JsonSerializer.Serialize(prefs));
        }
    }
}
