// Stand-in for the Unity engine (namespace UnityEngine), part two: the value types, the static
// services (Time, Input, Screen, Application, Resources, Random) and the components that the scripts
// use. Devices print one line each through Host instead of showing anything.
using System;
using System.Buffers.Binary;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var a = axis / axis.magnitude * MathF.Sin(angle * Mathf.PI / 360);
            return new Quaternion(a.x, a.y, a.z, MathF.Cos(angle * Mathf.PI / 360));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public const float Infinity = float.PositiveInfinity;
        public static float Sin(float f) => MathF.Sin(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static float value => (float)random.NextDouble();
        public static float Range(float min, float max) => min + value * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime => Host.deltaTime;
        public static float timeSinceLevelLoad => (float)(Host.time - Host.levelTime);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition => Host.mousePosition;
        public static bool GetMouseButtonDown(int button) => Host.mouseDown;
        public static bool GetMouseButton(int button) => Host.mouseHeld;
        public static bool GetMouseButtonUp(int button) => Host.mouseUp;
        public static bool GetKeyDown(KeyCode key) => Host.key == key;
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width = 800, height = 480;
        public static ScreenOrientation orientation;
        public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight;
    }

    /// <summary>An orthographic camera looking along +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Host.Live<Camera>().FirstOrDefault();
        public float aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position + new Vector3(
            (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (p.y / Screen.height - 0.5f) * 2 * orthographicSize, 0), Vector3.forward);

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
        }
    }

    /// <summary>A 3D trigger box.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>The 2D box that holds the point, the one nearest the camera where several do.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            float cameraZ = Camera.main == null ? 0 : Camera.main.transform.position.z;
            var hit = Host.Live<BoxCollider2D>().Where(c => c.enabled).Where(c =>
            {
                Vector3 d = c.transform.position - origin, half = Host.HalfSize(c);
                return Math.Abs(d.x) <= half.x && Math.Abs(d.y) <= half.y;
            }).OrderBy(c => Math.Abs(c.transform.position.z - cameraZ)).FirstOrDefault();
            return new RaycastHit2D { collider = hit };
        }
    }

    public static class Application
    {
        public static int loadedLevel => Host.level;
        public static string loadedLevelName => Host.levelName;
        public static void LoadLevel(int index) => Host.pending = Host.scenes[index];
        public static void LoadLevel(string name) => Host.pending = name;
        public static void OpenURL(string url) => Host.Print("open " + url);

        public static void Quit()
        {
            Host.Print("quit");
            Host.quit = true;
        }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => Host.Print("movie " + path);
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(message?.ToString());
        public static void LogError(object message) => Host.Print("error: " + message);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.* beside the program.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    /// <summary>A plain HTTP GET, done when the WWW is made.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        readonly byte[] bytes = new byte[0];
        public string error, text;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                var response = http.GetAsync(url).Result;
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                text = Encoding.UTF8.GetString(bytes);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
        }

        /// <summary>A texture with the PNG's width and height.</summary>
        public Texture2D texture => new Texture2D(BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)))
        {
            name = Path.GetFileName(url)
        };
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name, texture = texture };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Host.Print("sound " + clip?.name);
        }

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Host.Print($"trigger {name} on {gameObject.name}");
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Host.Print("particles " + name);
        }

        public void Stop() => isPlaying = false;
    }
}
