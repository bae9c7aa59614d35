// Stand-in for the Unity engine (not the real one): only what the game's scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1f, 0f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f);

        /// <summary>
        /// Colours compare exactly here; Unity's Color == goes through Vector4 equality, which
        /// allows a tiny difference.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
    }

    public static class ColorUtility
    {
        /// <summary>Accepts "#RGB", "#RRGGBB", "#RRGGBBAA" and HTML colour names in any case.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = Color.black;
            string hex = htmlString?.StartsWith("#") == true ? htmlString.Substring(1) : null;
            if (hex != null)
            {
                if (hex.Length == 3)
                {
                    hex = string.Concat(hex[0], hex[0], hex[1], hex[1], hex[2], hex[2]);
                }
                // A four-digit #RGBA string fails here, while Unity accepts it; names come from
                // System.Drawing's known colours, a larger list than Unity's.
                if ((hex.Length != 6 && hex.Length != 8)
                    || !uint.TryParse(hex.Length == 6 ? hex + "FF" : hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint v))
                {
                    return false;
                }
                color = new Color((v >> 24) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
                return true;
            }
            System.Drawing.Color named = System.Drawing.Color.FromName(htmlString ?? "");
            if (named.IsKnownColor)
            {
                color = new Color(named.R / 255f, named.G / 255f, named.B / 255f, named.A / 255f);
            }
            return named.IsKnownColor;
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public bool loop { get; set; }
        public float dopplerLevel { get; set; }
        public float spatialBlend { get; set; }
        public float volume { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true once set; Unity clears it when a non-looping clip ends or Stop is
        /// called.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        private readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = (Keyframe[])keys.Clone();
            Array.Sort(this.keys, (p, q) => p.time.CompareTo(q.time));
        }

        /// <summary>Cubic Hermite between the surrounding keys; constant outside them.</summary>
        public float Evaluate(float time)
        {
            int n = keys.Length;
            if (n == 0 || time <= keys[0].time || time >= keys[n - 1].time)
            {
                return n == 0 ? 0f : time <= keys[0].time ? keys[0].value : keys[n - 1].value;
            }
            int i = Array.FindIndex(keys, k => k.time >= time);
            Keyframe k0 = keys[i - 1];
            Keyframe k1 = keys[i];
            float dt = k1.time - k0.time;
            float s = (time - k0.time) / dt;
            return (2f * s * s * s - 3f * s * s + 1f) * k0.value + (s * s * s - 2f * s * s + s) * dt * k0.outTangent
                + (3f * s * s - 2f * s * s * s) * k1.value + (s * s * s - s * s) * dt * k1.inTangent;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame lasts exactly a sixtieth of a second; Unity's deltaTime varies with the real
        /// frame time.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        LinuxPlayer,
        LinuxEditor,
    }

    public static class Application
    {
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static string dataPath => AppContext.BaseDirectory + "Data";
    }

    public enum AvatarIKGoal
    {
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand,
    }
}
