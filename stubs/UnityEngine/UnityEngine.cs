// A plain stand-in for the Unity engine, not Unity's code: the members that src/ calls, written from
// those callers, and the few that a host needs to lay out a scene and run frames (Engine). No rendering,
// no physics, no editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>The host's part: the scene, the frame loop, the buttons it presses and the screen.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new();
        public static readonly List<(Rect rect, string text)> screen = new();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new();
        internal static readonly List<(GameObject obj, float at)> destroyed = new();
        internal static HashSet<string> pressed = new(), down = new();

        /// <summary>A GameObject kept out of the scene, as an asset is: only its clones get messages.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        public static void Press(string button) => pressed.Add(button);

        public static void Reset()
        {
            scene.Clear(); screen.Clear(); coroutines.Clear(); destroyed.Clear(); pressed.Clear(); down.Clear();
            Time.time = 0;
            Screen.width = 1024;
            Application.loadedLevelName = null;
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            (down, pressed) = (pressed, new HashSet<string>());
            var live = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                GameObject.Call(b, "Start");
            }
            foreach (var b in live.Where(Live)) GameObject.Call(b, "Update");
            foreach (var c in coroutines.Where(c => Due(c.at)).ToList())
            {
                coroutines.Remove(c);
                if (Live(c.owner)) c.owner.StartCoroutine_Auto(c.routine);
            }
            screen.Clear();
            foreach (var b in live.Where(Live)) GameObject.Call(b, "OnGUI");
            foreach (var d in destroyed.Where(d => Due(d.at)).ToList())
            {
                destroyed.Remove(d);
                scene.Remove(d.obj);
            }
        }

        // Due in the frame that ends nearest the due time, whatever the float rounding of the sums.
        static bool Due(float at) => at < Time.time + Time.deltaTime / 2;

        static bool Live(MonoBehaviour b) => scene.Contains(b.gameObject);
    }

    public class Object
    {
        public string name;

        /// <summary>Clones the original's whole GameObject into the scene and returns the clone's counterpart of the original.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var clone = new GameObject(source.name) { tag = source.tag };
            foreach (var component in source.components.Where(c => c is not Transform))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour) behaviour.started = false;
                clone.components.Add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return original is GameObject ? clone : clone.GetComponent(original.GetType());
        }

        /// <summary>Takes the object's GameObject out of the scene at the end of the frame in which t seconds have passed.</summary>
        public static void Destroy(Object obj, float t = 0) =>
            Engine.destroyed.Add((obj as GameObject ?? ((Component)obj).gameObject, Time.time + t));
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>Calls that public method on each of the object's behaviours that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) Call(behaviour, methodName, value);
        }

        internal static void Call(MonoBehaviour behaviour, string methodName, object value = null)
        {
            var method = behaviour.GetType().GetMethod(methodName);
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the coroutine up to its next yield; a yielded WaitForSeconds resumes it that much later.</summary>
        public void StartCoroutine_Auto(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.coroutines.Add((this, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        public Transform root => parent == null ? this : parent.root;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    public class CharacterController : Collider
    {
        /// <summary>Moves by motion; a flat ground at y = 0, the level's floor, keeps it from going lower.</summary>
        public void Move(Vector3 motion)
        {
            var position = transform.position + motion;
            position.y = Math.Max(position.y, 0);
            transform.position = position;
        }
    }

    public static class Physics
    {
        // The stand-in has no physics, so there is no collision to ignore.
        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
        public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
        public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
        public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    /// <summary>Unity's convention: left-handed, forward is +z, up is +y.</summary>
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
        public static Quaternion identity => new(0, 0, 0, 1);
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Slerp(a, b, Math.Clamp(t, 0, 1));

        /// <summary>The rotation that turns +z to forward, keeping +y up.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = N.Vector3.Normalize(forward);
            var right = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
            var up = N.Vector3.Cross(f, right);
            return N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
                right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);
        public static implicit operator N.Quaternion(Quaternion q) => new(q.x, q.y, q.z, q.w);
        public static implicit operator Quaternion(N.Quaternion q) => new(q.X, q.Y, q.Z, q.W);
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Input
    {
        /// <summary>True during the frame after the host pressed the button.</summary>
        public static bool GetButtonDown(string buttonName) => Engine.down.Contains(buttonName);
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public enum WrapMode { Once, Loop, ClampForever }

    public class AnimationState
    {
        public float speed;
        public WrapMode wrapMode;
        public AnimationClip clip;
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new();
        string playing;

        /// <summary>The host's: stands for the clips set in Unity's inspector.</summary>
        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };
        public AnimationState this[string name] => states[name];
        public void Play(string animation) => playing = animation;
        public void CrossFade(string animation, float fadeLength = 0.3F) => playing = animation;
        public bool IsPlaying(string name) => playing == name;
    }

    public static class Screen
    {
        public static int width = 1024;
    }

    public static class Application
    {
        public static string loadedLevelName;

        /// <summary>The level itself, like every scene, is not written: loading empties the scene.</summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Engine.scene.Clear();
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
    }

    public static class GUI
    {
        public static void Box(Rect position, string text) => Engine.screen.Add((position, text));
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Random
    {
        /// <summary>A whole number from min up to max, max left out.</summary>
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }
}
