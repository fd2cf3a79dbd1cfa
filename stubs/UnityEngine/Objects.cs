// Stand-in for UnityEngine's objects and components: GameObject, Component, Behaviour, MonoBehaviour,
// Transform, Collider and the attributes the scripts carry. Messages and events go by name, through reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        bool destroyed;

        public static void Destroy(Object obj) {
            // Only marks the object at once and frees nothing, where Unity destroys it after the
            // current frame's Update loop.
            if (obj != null) obj.destroyed = true;
        }

        public static implicit operator bool(Object obj) {
            return obj != null && !obj.destroyed;
        }
    }

    public class GameObject : Object {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool isActive = true;

        public GameObject(string name) {
            this.name = name;
            all.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform { get { return GetComponent<Transform>(); } }

        public bool active {
            get { return isActive; }
            set {
                if (isActive == value) return;
                isActive = value;
                if (value) foreach (Behaviour b in components.OfType<Behaviour>().ToList()) if (b.enabled) b.Call("OnEnable");
            }
        }

        public T AddComponent<T>() where T : Component, new() {
            // No message is sent to the new component, where Unity calls Awake and, on an active
            // object, OnEnable right away; Start still waits for the next frame.
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            Send(methodName, value);
        }

        internal void Send(string methodName, params object[] args) {
            foreach (Component c in components.ToList()) c.Call(methodName, args);
        }

        // The newest active object of that name.
        public static GameObject Find(string name) {
            return all.LastOrDefault(g => g.name == name && g.active && g);
        }
    }

    public class Component : Object {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            gameObject.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options) {
            gameObject.Send(methodName);
        }

        // Calls the method of that name, public or not, that takes these arguments, as Unity calls its messages.
        internal void Call(string methodName, params object[] args) {
            for (Type t = GetType(); t != null; t = t.BaseType) {
                MethodInfo m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
                if (m != null) {
                    m.Invoke(this, args);
                    return;
                }
            }
        }
    }

    public class Behaviour : Component {
        bool isEnabled = true;
        internal bool started;

        public bool enabled {
            get { return isEnabled; }
            set {
                if (isEnabled == value) return;
                isEnabled = value;
                // Turning off sends nothing here, where Unity calls OnDisable; the same holds for
                // deactivating a GameObject.
                if (value && gameObject.active) Call("OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component { }

    public class Collider : Component {
        public bool enabled = true;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class RequireComponentAttribute : Attribute {
        public RequireComponentAttribute(Type type) { }
    }

    public class AddComponentMenuAttribute : Attribute {
        public AddComponentMenuAttribute(string menuName) { }
    }
}
