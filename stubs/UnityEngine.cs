// Stands in for the Unity 4 engine (UnityEngine.dll): only the members that the scripts in src/
// and the example call, doing what the scripts rely on. Nothing is drawn and no sound is heard:
// a sound played and a script's print are console lines, a collider is a box of one unit about
// its object, the camera looks straight along z with a screen point one world unit.
// Player.cs, the stand-in's own class, plays the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Puts a copy of the object, its children and components in play, serialized fields copied;
        // a reference to something inside the copied hierarchy points at its copy.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here. A component passed as original throws, whereas
            // Unity copies the component's object and returns the copy of that component.
            var clone = Copy((GameObject)original, null, copies);
            foreach (var pair in copies)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, copies);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var clone = new GameObject(original.name) { tag = original.tag };
            clone.transform.parent = parent;
            copies[original] = clone;
            foreach (var component in original.components)
                copies[component] = component is Transform ? clone.transform : clone.AddComponent(component.GetType());
            foreach (var child in original.transform.children)
                Copy(child.gameObject, clone.transform, copies);
            return clone;
        }

        static void CopyFields(Object original, Object clone, Dictionary<Object, Object> copies)
        {
            // Private fields are copied too unless marked NonSerialized, whereas Unity copies
            // private fields only when they are marked SerializeField.
            for (var type = original.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        var value = field.GetValue(original);
                        field.SetValue(clone, value is Object o && copies.TryGetValue(o, out var copy) ? copy : value);
                    }
        }

        // Takes the object and its children out of play at the end of the frame; null is ignored.
        public static void Destroy(Object obj)
        {
            // A component passed here is ignored, whereas Unity removes that component from its
            // object.
            if (obj is GameObject gameObject)
                Player.doomed.Add(gameObject);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Player.scene.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Player.scene.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null here, whereas Unity throws.
            return Player.scene.Find(g => g.tag == tag);
        }
    }

    public class Component : Object
    {
        [field: NonSerialized]
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
        public GUIText guiText { get { return gameObject.GetComponent<GUIText>(); } }
    }

    public class Transform : Component
    {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored: world position is only the sum of local
            // positions up the chain, whereas Unity applies the parent's rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void Rotate(Vector3 eulerAngles)
        {
            rotation = rotation * Quaternion.Euler(eulerAngles);
        }
    }

    public class MonoBehaviour : Component
    {
        [NonSerialized] internal bool started;

        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            Player.Run(this, routine, false);
        }

        public void StartCoroutine_Auto(System.Collections.IEnumerator routine)
        {
            StartCoroutine(routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.Run(this, Player.Repeat(this, methodName, time, repeatRate), true);
        }

        public void CancelInvoke()
        {
            Player.routines.RemoveAll(r => r.owner == this && r.invoke);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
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

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Component
    {
    }

    public class AnimationClip : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Animation : Component
    {
        [NonSerialized] readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        // Not in Unity's Animation: the name of the clip that plays, or null, for the host to show.
        public string playing { get; private set; }

        public void AddClip(AnimationClip clip, string newName)
        {
            clips[newName] = clip;
        }

        public void Play(string animation)
        {
            if (clips.ContainsKey(animation))
                playing = animation;
        }

        public void Stop(string name)
        {
            if (playing == name)
                playing = null;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class GUIText : Component
    {
        public string text;
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position - transform.position;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The nearest object in play, in front of the ray's origin, whose box the ray passes through.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            var nearest = float.MaxValue;
            foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                float near = 0, far = float.MaxValue;
                for (var axis = 0; axis < 3; axis++)
                {
                    float origin = ray.origin[axis], direction = ray.direction[axis], centre = box.transform.position[axis];
                    if (direction == 0)
                    {
                        if (Math.Abs(origin - centre) > 0.5f)
                            far = -1;
                        continue;
                    }
                    float enter = (centre - 0.5f - origin) / direction, exit = (centre + 0.5f - origin) / direction;
                    near = Math.Max(near, Math.Min(enter, exit));
                    far = Math.Min(far, Math.Max(enter, exit));
                }
                // near starts at 0, so a box containing the ray's origin counts as a hit at
                // distance 0, whereas Unity's Raycast skips colliders the ray starts inside.
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public static class Input
    {
        internal static bool down, up;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            // Only the left button is modelled, so buttons 1 and 2 always read false here, whereas
            // Unity reports them.
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    // Kept for the run, not on disk.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out var value) && value is int number ? number : 0;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        // At the end of the frame all in play goes and the level is built.
        public static void LoadLevel(string name)
        {
            Player.nextLevel = name;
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

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Turns about z, then x, then y, as Unity does.
        public static Quaternion Euler(Vector3 euler)
        {
            return AngleAxis(euler.y, 0, 1, 0) * AngleAxis(euler.x, 1, 0, 0) * AngleAxis(euler.z, 0, 0, 1);
        }

        static Quaternion AngleAxis(float degrees, float x, float y, float z)
        {
            var half = degrees * Math.PI / 360;
            var sin = (float)Math.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }
}
