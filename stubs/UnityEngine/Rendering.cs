// Part of the stand-in for the Unity engine: cameras, renderers, particles and animators, which keep the state set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        /// <summary>The live enabled cameras.</summary>
        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }

        /// <summary>The first live camera tagged "MainCamera", else the first camera found.</summary>
        public static Camera main
        {
            get
            {
                Camera[] cameras = allCameras;
                return cameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? cameras.FirstOrDefault();
            }
        }

        /// <summary>Orthographic: the screen spans 2 * orthographicSize high around the camera; z is the distance in front.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float unit = 2f * orthographicSize / pixelHeight;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * unit, c.y + (p.y - pixelHeight / 2f) * unit, c.z + p.z);
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material instance;

        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

        public Material material
        {
            get { return instance ??= new Material(); }
            set { instance = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped { get; private set; } = true;
        public float emissionRate { get; set; } = 10f;
        public int maxParticles { get; set; } = 1000;

        public void Play() { isPlaying = true; isStopped = false; }
        public void Stop() { isPlaying = false; isStopped = true; }
    }

    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int hash) { nameHash = hash; }

        public int nameHash { get; }
    }

    /// <summary>The state is the one last played, or the one the controller's transitions (scene content, which the host
    /// gives) lead to: a trigger's, or a state's own once its clip has played; triggers are kept in a set.</summary>
    public class Animator : Behaviour
    {
        int state;
        float entered;
        public readonly HashSet<string> triggers = new HashSet<string>();
        public readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
        /// <summary>By state name: the state it goes on to and the length of its clip.</summary>
        public readonly Dictionary<string, KeyValuePair<string, float>> exits = new Dictionary<string, KeyValuePair<string, float>>();

        /// <summary>A stable hash of the name (FNV-1a).</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char ch in name) h = (h ^ ch) * 16777619;
            return (int)h;
        }

        public void Play(string stateName) { Play(StringToHash(stateName)); }
        public void Play(int stateNameHash) { state = stateNameHash; entered = Time.time; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            foreach (var exit in exits)
                if (StringToHash(exit.Key) == state && Time.time - entered >= exit.Value.Value) Play(exit.Value.Key);
            return new AnimatorStateInfo(state);
        }
        public void SetTrigger(string name)
        {
            triggers.Add(name);
            string next;
            if (transitions.TryGetValue(name, out next)) Play(next);
        }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void StopPlayback() { }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }
}
