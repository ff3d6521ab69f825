// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component,
// Transform, MonoBehaviour, GUITexture, AudioSource): only the members that the game's scripts,
// the example and the tests call. Nothing is drawn and no sound is played.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Clones a GameObject with its components; the clone is awake at once when active.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.activeSelf = source.activeSelf;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localPosition = position;
            foreach (Component c in source.components.ToArray())
                copy.Attach(c.Copy());
            return copy;
        }

        /// <summary>Removes a component, or a GameObject with its children, and stops their coroutines.</summary>
        public static void Destroy(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.Disable();
            }
            else if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                    Destroy(child.gameObject);
                foreach (Component part in g.components)
                    part.Disable();
                g.transform.parent = null;
                Host.objects.Remove(g);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform = new Transform();

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Host.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GUITexture guiTexture
        {
            get { return GetComponent<GUITexture>(); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (!Host.loading && activeInHierarchy)
                c.Enable();
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Sets this object and its children active or not; those that become active wake and get
        /// OnEnable, after all the flags are set; those that become inactive stop their coroutines.
        /// </summary>
        public void SetActiveRecursively(bool state)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(tree);
            bool[] was = tree.Select(g => g.activeInHierarchy).ToArray();
            foreach (GameObject g in tree)
                g.activeSelf = state;
            for (int i = 0; i < tree.Count; i++)
            {
                if (tree[i].activeInHierarchy == was[i])
                    continue;
                foreach (Component c in tree[i].components.ToArray())
                {
                    if (state)
                        c.Enable();
                    else
                        c.Disable();
                }
            }
        }

        private void Collect(List<GameObject> tree)
        {
            tree.Add(this);
            foreach (Transform child in transform.children)
                child.gameObject.Collect(tree);
        }

        public void SendMessage(string methodName)
        {
            Deliver(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            Deliver(methodName, value);
        }

        /// <summary>Calls the method on each component; one that returns IEnumerator runs as a coroutine.</summary>
        private void Deliver(string methodName, params object[] args)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                received |= Host.Call(c, methodName, args);
            if (!received)
                System.Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken, live, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>Awake once, then OnEnable each time the object becomes active.</summary>
        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Call(this, "Awake");
            }
            if (!live)
            {
                live = true;
                Host.Call(this, "OnEnable");
            }
        }

        internal void Disable()
        {
            live = false;
            foreach (Coroutine co in Host.coroutines.Where(co => co.owner == this).ToArray())
                co.Stop();
        }

        internal Component Copy()
        {
            Component c = (Component)MemberwiseClone();
            c.awoken = c.live = c.started = false;
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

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

        /// <summary>The children, as Unity's foreach over a Transform gives them.</summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine at once up to its first yield; the frames resume it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return new Coroutine(this, routine);
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }
    }

    public class GUITexture : Component
    {
        public Color color;
    }

    /// <summary>No sound device: it only keeps whether it plays.</summary>
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
