// Stand-in for the game engine's value types and services (not the engine itself), with only the
// members the game's scripts use: vectors, colours, time, input, screen and camera, GUI, sound,
// physics components, resources, WWW and the Android activity's statics.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString()
        {
            return string.Format("({0:0.0}, {1:0.0})", x, y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public override string ToString()
        {
            return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color clear { get { return new Color(0, 0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        /// <summary>
        /// Each channel is compared exactly. Unity counts colours that differ by only a tiny amount
        /// as equal.
        /// </summary>
        public static bool operator ==(Color c, Color d) { return c.r == d.r && c.g == d.g && c.b == d.b && c.a == d.a; }
        public static bool operator !=(Color c, Color d) { return !(c == d); }

        public override bool Equals(object other)
        {
            return other is Color && this == (Color)other;
        }

        public override int GetHashCode()
        {
            return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode();
        }

        public override string ToString()
        {
            // Red and white print as their names here. Unity always prints the RGBA form with the
            // channel values.
            return this == red ? "red" : this == white ? "white" : string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// The int overload leaves out max; the float overload may return max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/30 s, so every frame counts as the same length. Unity reports the measured
        /// time of the last frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 30f; } }
        public static float time { get { return (float)Host.now; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1024 by 768 whatever the display. Unity reports the current screen size.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Print("[log] " + message);
        }

        public static void LogError(object message)
        {
            Host.Print("[log error] " + message);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Host.Print("[scene] " + name);
            Host.LoadLevel(name);
        }

        public static void OpenURL(string url)
        {
            // Only prints the URL. Unity opens it in the browser.
            Host.Print("[open url] " + url);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Case-insensitive: a registered prefab, else a text file under Resources/ as a TextAsset,
        /// else a blank placeholder prefab (missing art).
        /// </summary>
        public static Object Load(string path)
        {
            return Host.Load(path);
        }

        /// <summary>
        /// Does nothing here. Unity frees the assets that nothing refers to.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Orthographic, one world unit a pixel, centred on its object.
        /// </summary>
        public static Camera main
        {
            // Returns whatever Camera is found, with no tag check. Unity returns the first enabled
            // camera tagged MainCamera.
            get { return (Camera)Object.FindObjectOfType(typeof(Camera)); }
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 eye = transform.position;
            return new Vector3(world.x - eye.x + Screen.width / 2f, world.y - eye.y + Screen.height / 2f, world.z - eye.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 eye = transform.position;
            return new Vector3(screen.x - Screen.width / 2f + eye.x, screen.y - Screen.height / 2f + eye.y, screen.z + eye.z);
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Set by Host from the queued clicks and touches, one state a frame.
    /// </summary>
    public static class Input
    {
        private static Vector3 mouse;
        private static bool pressed, released;
        private static Touch[] fingers = new Touch[0];

        internal static void Set(Vector3 position, bool down, bool up, Touch[] touches)
        {
            mouse = position;
            pressed = down;
            released = up;
            fingers = touches;
        }

        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return fingers.Length; } }
        public static Touch GetTouch(int index) { return fingers[index]; }
        /// <summary>
        /// Only button 0 is tracked, so any other button always reads false here. Unity reports the
        /// right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && released; }
    }

    public class GUIStyle
    {
    }

    /// <summary>
    /// Immediate-mode buttons: each frame's labels are kept in drawn, and a label pressed through
    /// Press makes its GUI.Button return true once.
    /// </summary>
    public static class GUI
    {
        public static Color contentColor = Color.white;
        internal static readonly System.Collections.Generic.List<string> drawn = new System.Collections.Generic.List<string>();
        private static string pressed;

        public static System.Collections.Generic.IList<string> Drawn { get { return drawn.AsReadOnly(); } }

        /// <summary>
        /// Presses the button with this label in the next frame; false when no such button was drawn.
        /// </summary>
        public static bool Press(string label)
        {
            pressed = label;
            Host.Frame();
            bool taken = pressed == null;
            pressed = null;
            return taken;
        }

        /// <summary>
        /// Draws nothing. Unity draws a box with the text.
        /// </summary>
        public static void Box(Rect position, string text, GUIStyle style)
        {
        }

        public static bool Button(Rect position, string text)
        {
            drawn.Add(text);
            if (pressed != text)
                return false;
            pressed = null;
            return true;
        }
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop is called, since no clip or its length is kept. In
            // Unity it turns false when the clip ends.
            isPlaying = true;
            Host.Print("[sound] " + name + " plays");
        }

        public void Stop()
        {
            if (isPlaying)
                Host.Print("[sound] " + name + " stops");
            isPlaying = false;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Overlap is tested in x and y only, around transform.position + center.
    /// </summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Color GetPixel(int x, int y)
        {
            // Always transparent black, whatever the coordinates. Unity reads the texture's pixel.
            return Color.clear;
        }
    }

    public class YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Sends a real HTTP POST with the given body and headers; error and text come from the reply.
    /// </summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task request;
        private string replyError;
        private string replyText = string.Empty;

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            request = Send(url, postData, headers);
        }

        private async Task Send(string url, byte[] postData, Hashtable headers)
        {
            try
            {
                HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
                foreach (DictionaryEntry header in headers)
                    if (!message.Headers.TryAddWithoutValidation(header.Key.ToString(), header.Value.ToString()))
                        message.Content.Headers.TryAddWithoutValidation(header.Key.ToString(), header.Value.ToString());
                using (HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                        replyText = body;
                    else
                        replyError = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                replyError = e.Message;
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string error { get { return replyError; } }
        public string text { get { return replyText; } }

        internal void Wait()
        {
            request.Wait();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The Android activity's statics, read from and written to Host.Settings.
    /// </summary>
    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            string value = Host.Setting(fieldName);
            return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T));
        }

        public void SetStatic<T>(string fieldName, T value)
        {
            Host.Settings[fieldName] = Convert.ToString(value);
        }

        public void Dispose()
        {
        }
    }

    public enum iPhoneNetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaWiFiNetwork
    }

    public static class iPhoneSettings
    {
        /// <summary>
        /// The InternetReachability setting; reachable by WiFi when it is not set.
        /// </summary>
        public static iPhoneNetworkReachability internetReachability
        {
            get
            {
                string value = Host.Setting("InternetReachability");
                return value == null ? iPhoneNetworkReachability.ReachableViaWiFiNetwork
                    : (iPhoneNetworkReachability)Enum.Parse(typeof(iPhoneNetworkReachability), value);
            }
        }
    }
}
