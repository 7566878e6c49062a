// A plain stand-in for the Unity engine, not the engine: the objects, components, input, time,
// sound and scene calls that the scripts in src/ make, and Host, the frame loop that the Unity
// player runs. Nothing is drawn.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones the original's GameObject with its tag and components (field values copied, a
        // Renderer with its own Material) into the scene, and returns the clone, or the clone's
        // component of the original's type when a component was passed.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            foreach (var component in source.components.Skip(1))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is Renderer renderer) renderer.material = renderer.material.Copy();
                clone.components.Add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return (T)(Object)(original is Component part ? clone.components[source.components.IndexOf(part)] : clone);
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(GameObject obj) => obj.destroyed = true;
    }

    public class GameObject : Object
    {
        // The scene: the objects that are stepped and found by tag.
        public static readonly List<GameObject> live = new List<GameObject>();
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool started, destroyed;

        // A prefab is a template only: it is never in the scene.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab) live.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => live.Where(o => o.tag == tag).ToArray();

        // Calls the message on each behaviour that has it, private or public.
        internal void Send(string message, params object[] args)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        // Turns about its own axes.
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Collider : Component { }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1);
        public Vector2 mainTextureOffset;
        public Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) => colors[name] = value;
        internal Material Copy() => new Material { color = color, mainTextureOffset = mainTextureOffset, colors = new Dictionary<string, Color>(colors) };
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { E, RightControl }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();

        internal static void Hold(string[] keys)
        {
            down = new HashSet<string>(keys.Except(held));
            held = new HashSet<string>(keys);
        }

        public static bool GetKey(string name) => held.Contains(name);
        // True only on the frame the key goes down; a KeyCode's key is its name in lower case.
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().ToLowerInvariant());
    }

    public static class AudioListener
    {
        static float[][] playing = new float[0][];
        static int rate;
        static float start;

        // The host plays these channels of samples from Time.time on.
        public static void Play(float[][] channels, int sampleRate)
        {
            playing = channels;
            rate = sampleRate;
            start = Time.time;
        }

        // The last numSamples samples of the channel played by Time.time; zeros where nothing plays.
        public static float[] GetOutputData(int numSamples, int channel)
        {
            var data = new float[numSamples];
            int end = (int)((Time.time - start) * rate);
            for (int i = 0; i < numSamples && channel < playing.Length; i++)
            {
                int at = end - numSamples + i;
                if (at >= 0 && at < playing[channel].Length) data[i] = playing[channel][at];
            }
            return data;
        }
    }

    // The frame loop of the Unity player.
    public static class Host
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Empties the scene, as before a scene is built.
        public static void Reset()
        {
            GameObject.live.Clear();
            touching.Clear();
            Time.time = 0;
            Input.Hold(new string[0]);
            AudioListener.Play(new float[0][], 0);
            SceneManagement.SceneManager.loaded = null;
        }

        // One frame with these keys held, on the objects in the scene when it begins: bodies move
        // by their velocity; colliders, boxes 1 unit a side, send OnTriggerEnter to both objects
        // on the frame they start to overlap and OnTriggerStay on each frame after; Start before
        // an object's first Update, Update; then the destroyed objects leave.
        public static void Step(float deltaTime, params string[] keys)
        {
            Time.deltaTime = deltaTime;
            Input.Hold(keys);
            var objects = GameObject.live.ToArray();
            foreach (var body in objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
                body.position += body.velocity * deltaTime;
            var colliders = objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToArray();
            var overlapping = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    var d = a.transform.position - b.transform.position;
                    if (Math.Abs(d.x) >= 1 || Math.Abs(d.y) >= 1 || Math.Abs(d.z) >= 1) continue;
                    string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    overlapping.Add((a, b));
                    a.gameObject.Send(message, b);
                    b.gameObject.Send(message, a);
                }
            touching = overlapping;
            foreach (var o in objects)
            {
                if (!o.started) { o.started = true; o.Send("Start"); }
                o.Send("Update");
            }
            GameObject.live.RemoveAll(o => o.destroyed);
            Time.time += deltaTime;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for last; the scene itself is not built.
        public static string loaded { get; internal set; }
        public static void LoadScene(string sceneName) => loaded = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text { }
}
