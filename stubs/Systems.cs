// Stand-in for Unity's services and built-in components (UnityEngine, UnityEngine.SceneManagement,
// UnityEngine.EventSystems): PlayerPrefs in a plain text file, Input and Screen set by the host, an
// orthographic Camera, renderers, audio, animator and scene loading. Plain: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        // The host sets the file; what it holds is loaded, and every change is written back.
        public static string path
        {
            set
            {
                file = value;
                values.Clear();
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                    {
                        var parts = line.Split('=');
                        if (parts.Length == 2 && int.TryParse(parts[1], out var v)) values[parts[0]] = v;
                    }
            }
        }

        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { values.Remove(key); Save(); }

        static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool mouseButtonDown { get; set; }        // true for the frame of a press
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Only button 0 is reported here; any other button gives false, unlike Unity, which
        /// reports each mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;

        internal static void EndFrame() => mouseButtonDown = false;
        internal static void Clear() { EndFrame(); touches = new Touch[0]; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        /// <summary>
        /// Takes the first enabled camera on an active object, whatever its tag, where Unity's
        /// Camera.main looks for the MainCamera tag.
        /// </summary>
        public static Camera main => EngineHost.objects
            .Where(go => !go.destroyed && go.activeInHierarchy && !go.isPrefab)
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public float aspect => (float)Screen.width / Screen.height;

        // An orthographic projection from the camera's transform: screen z is the depth along its forward.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            // Projects orthographically even when orthographic is false, and fieldOfView is never
            // used, unlike Unity's perspective cameras.
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((local.x / (orthographicSize * aspect) + 1f) / 2f * Screen.width,
                               (local.y / orthographicSize + 1f) / 2f * Screen.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var local = new Vector3((p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                                    (p.y / Screen.height * 2f - 1f) * orthographicSize, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Shader { }

    public class Material
    {
        public string name;
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
    }

    public class Sprite
    {
        public string name;
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        Material shared;
        bool own;

        // As in Unity, the first read gives this renderer its own copy of a shared material.
        public Material material
        {
            get
            {
                if (!own && shared != null) shared = new Material(shared.name) { color = shared.color };
                own = true;
                return shared;
            }
            set { shared = value; own = true; }
        }
        public Material sharedMaterial { get => shared; set { shared = value; own = false; } }
        internal override void OnCloned() => own = false;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip
    {
        public string name;
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed { get; private set; }     // what was heard last, for the host
        /// <summary>
        /// isPlaying stays true until Stop, since no clip ever ends in this stub.
        /// </summary>
        public void Play() { isPlaying = true; lastPlayed = clip; }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) { isPlaying = true; lastPlayed = oneShot; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        string state = "";
        public void Play(string stateName) => state = stateName;
        /// <summary>
        /// Does nothing in this stub, so a trigger never changes the state reported by
        /// GetCurrentAnimatorStateInfo, unlike a Unity animator with transitions.
        /// </summary>
        public void SetTrigger(string name) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class BoxCollider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // Builds the named scene with the builder the host registered, at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineHost.pendingScene = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineHost.pendingScene = sceneName;
            return EngineHost.pendingAsync = new AsyncOperation();
        }

        public static Scene GetActiveScene() => new Scene { name = EngineHost.activeScene };
    }
}

namespace UnityEngine.EventSystems
{
    // Swiper names this namespace; nothing of it is called.
    public class EventSystem : Behaviour { }
}
