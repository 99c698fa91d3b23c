// Stands in for the Unity engine, which these machines lack: its object model (objects, game objects,
// components, transforms and behaviours), written from the calls in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj._destroyed;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Copy(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Copy(original, position);
        }

        /// <summary>
        /// Acts at the end of the frame, with OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroyed.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target)._kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Active<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true, _kept, _inScene;

        public int layer;

        /// <summary>
        /// Joins the active scene, or the prefab that the host is building.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Join(this);
        }

        public GameObject gameObject => this;

        public Transform transform => (Transform)_components[0];

        public bool activeSelf => _active;

        public bool activeInHierarchy => _active && _inScene && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Sends OnDisable to what stops being active.
        /// </summary>
        public void SetActive(bool value)
        {
            var disabled = value ? new List<MonoBehaviour>() : transform.Tree().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject._components).OfType<MonoBehaviour>().Where(b => b._awoken).ToList();
            _active = value;
            foreach (var behaviour in disabled)
                Engine.Send(behaviour, "OnDisable");
            Engine.Changed();
        }

        /// <summary>
        /// A RectTransform replaces the plain Transform, as in Unity; it is added before the object is parented.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            Serializer.Fill(component, 0);
            if (component is Transform && _components.Count > 0)
                _components[0] = component;
            else
                _components.Add(component);
            Engine.Changed();
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.GetComponent<T>();
                if (component != null)
                    return component;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.Tree().SelectMany(t => t.gameObject._components).OfType<T>().ToArray();
        }
    }

    /// <summary>
    /// Positions only, no rotation or scale: a child keeps its offset from its parent.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;

        public Transform parent { get; private set; }

        public Transform root => parent == null ? this : parent.root;

        public Vector3 position
        {
            get { return parent == null ? _localPosition : parent.position + _localPosition; }
            set { _localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToList().GetEnumerator();
        }

        internal IEnumerable<Transform> Tree()
        {
            return new[] { this }.Concat(_children.SelectMany(c => c.Tree()));
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started;

        /// <summary>
        /// Runs to the first yield at once.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.Routines.ForEach(r => r.Dead |= r.Owner == this);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return Activator.CreateInstance<T>();
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// A blank placeholder: a name and a length, no sound.
    /// </summary>
    public class AudioClip : Object
    {
        public float length;
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}
