// Stands in for Unity: the scene's objects and the components that the game's scripts use. No rendering, no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool dead => destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.dead, bGone = b is null || b.dead;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj)
        {
            // Destroyed at once; Unity destroys at the end of the frame, so there the object still
            // answers until then.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
                GameObject.scene.Remove(gameObject);
            else
                ((Component)obj).gameObject.components.Remove((Component)obj);
        }

        // Copies the prefab, with copies of its components, into the scene as "<name>(Clone)".
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.components.Clear();
            foreach (Component component in source.components)
            {
                // A shallow copy: fields that point at the prefab or its components still point
                // there, whereas Unity's Instantiate points them at the copy.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                    script.started = false;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool prefab;
        public string tag = "Untagged";
        public bool active = true;

        // A new object joins the loaded scene, unless it is made as a prefab.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            this.prefab = prefab;
            AddComponent<Transform>();
            if (!prefab)
                scene.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => GetComponent<Transform>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

        public static GameObject Find(string name) => scene.Find(g => g.active && g.name == name);
        public static GameObject FindWithTag(string tag) => scene.Find(g => g.active && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool dead => destroyed || gameObject.destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;
        public Collider collider => gameObject.collider;
        public Component GetComponent(string type) => gameObject.GetComponent(type);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs the coroutine to its end at once: WaitForSeconds waits for nothing, and a WWW is complete once made.
        public void StartCoroutine(IEnumerator routine)
        {
            try
            {
                while (routine.MoveNext()) { }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            if (!gameObject.prefab)
                velocity += new Vector3(x, y, z) * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
        }

        /// <summary>
        /// The spin is only stored, and no step turns the object by it, unlike Unity, where the
        /// body rotates.
        /// </summary>
        public void AddTorque(Vector3 torque) => angularVelocity += torque * Time.fixedDeltaTime;
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Renderer : Component
    {
        public Material material;
        /// <summary>
        /// The same material as material; in Unity, reading material makes a copy for this
        /// renderer, while sharedMaterial is the one the asset shares.
        /// </summary>
        public Material sharedMaterial => material;
    }

    // A box around its object's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        float playingUntil = -1;

        public bool isPlaying => Time.time < playingUntil;
        public void Play() => Sound(clip);
        public void PlayOneShot(AudioClip oneShot) => Sound(oneShot);

        void Sound(AudioClip played)
        {
            Console.WriteLine("♪ " + played.name);
            playingUntil = Time.time + played.length;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    // An orthographic camera, one world unit a screen pixel, looking straight into the screen.
    public class Camera : Component
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position + new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0), Vector3.forward);
    }
}
