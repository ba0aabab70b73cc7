// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Transform, Behaviour,
// MonoBehaviour): a plain object tree with Unity's rules for finding, copying and destroying.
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

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = !ReferenceEquals(a, null) && !a.destroyed;
            bool aliveB = !ReferenceEquals(b, null) && !b.destroyed;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            // Only a GameObject can be copied here: a component passed as original gives null from
            // the cast and fails, while Unity clones the component's whole object and returns the
            // matching component.
            return (original as GameObject).Copy(parent, original.name + "(Clone)") as T;
        }

        public static void Destroy(Object obj)
        {
            // Destruction is immediate in this stub, so the object compares equal to null at once,
            // while Unity delays Destroy until the end of the current frame.
            if (obj is GameObject go)
            {
                go.transform.parent = null;
                Host.Roots.Remove(go);
                go.MarkDestroyed();
            }
            else if (!ReferenceEquals(obj, null))
            {
                obj.destroyed = true;
            }
        }

        public static void Destroy(Object obj, float t)
        {
            Host.Later(Time.time + t, () => Destroy(obj));
        }
    }

    public sealed class GameObject : Object
    {
        readonly List<Behaviour> components = new List<Behaviour>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Roots.Add(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes, unlike Unity, which also calls OnEnable or OnDisable on the
            // object's scripts.
            activeSelf = value;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Behaviour, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Active objects only: a path with '/' goes from a root, a bare name matches anywhere.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Host.Roots.ToArray())
            {
                if (!root.activeSelf) { continue; }
                if (name.Contains("/"))
                {
                    int slash = name.IndexOf('/');
                    if (root.name != name.Substring(0, slash)) { continue; }
                    Transform t = root.transform.Find(name.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) { return t.gameObject; }
                }
                else
                {
                    Transform t = root.transform.Traverse().FirstOrDefault(c => c.name == name && c.gameObject.activeInHierarchy);
                    if (t != null) { return t.gameObject; }
                }
            }
            return null;
        }

        internal GameObject Copy(Transform parent, string copyName)
        {
            GameObject copy = new GameObject(copyName) { layer = layer, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Behaviour c in components.Where(c => !(c is Transform)))
            {
                copy.components.Add(c.CopyTo(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform, child.name);
            }
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(c => c.gameObject.MarkDestroyed());
        }
    }

    public class Behaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public bool enabled { get; set; } = true;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Behaviour CopyTo(GameObject owner)
        {
            Behaviour copy = (Behaviour)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    /// <summary>
    /// Positions only: no rotation or scale enters the world position.
    /// </summary>
    public class Transform : Behaviour
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) { parentTransform.children.Remove(this); } else { Host.Roots.Remove(gameObject); }
                // Only the parent changes and localPosition is kept, so the world position moves
                // with the new parent. Unity's parent setter keeps the world position instead.
                parentTransform = value;
                if (value != null) { value.children.Add(this); } else if (!gameObject.destroyed) { Host.Roots.Add(gameObject); }
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// A relative path; inactive children are found too.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) { return null; }
            }
            return t;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return point - position;
        }

        internal IEnumerable<Transform> Traverse()
        {
            return new[] { this }.Concat(children.ToArray().SelectMany(c => c.Traverse()));
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Start(this, routine);
        }

        public void StopAllCoroutines()
        {
            Host.Stop(this);
        }
    }
}
