// Stand-in for the Unity engine, which these machines lack: the objects, components and hierarchy
// that the game's scripts call, doing what Unity does in the plainest way. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        // A destroyed object counts as null, as in Unity.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return (a || b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// A delay of zero destroys the object at once here; Unity waits until the end of the
        /// frame.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
                Engine.delayed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else
                DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj)
                return;
            var go = obj as GameObject;
            if (go != null)
            {
                Engine.DestroyTree(go);
                return;
            }
            var component = (Component)obj;
            // Unity refuses to remove a component that another one on the object requires.
            var needing = component.gameObject.components.FirstOrDefault(c => c != component && Engine.Requires(c.GetType()).Any(t => t.IsInstanceOfType(component)));
            if (needing != null)
            {
                Debug.LogError("Can't remove " + component.GetType().Name + " because " + needing.GetType().Name + " depends on it");
                return;
            }
            Engine.Remove(component);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            return Instantiate(original, source.transform.position, source.transform.rotation);
        }

        // A copy of the hierarchy whose components get the original's serialized fields, with
        // references into the original pointing at the copy; then Awake and OnEnable run on it.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Engine.Copy(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component)
                    Engine.CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            Engine.Refresh(copy);
            return (T)map[original];
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        // Active objects only, in hierarchy order.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.ActiveObjects().SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool active = true;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public GameObject(string name)
        {
            this.name = name;
            UseTransform(new Transform());
            Engine.roots.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (parent == null || parent.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (var needed in Engine.Requires(type))
                if (GetComponent(needed) == null)
                    AddComponent(needed);
            var component = (Component)Activator.CreateInstance(type);
            Engine.CreateSerializable(component);
            if (component is Transform)
                UseTransform((Transform)component);
            else
                Attach(component);
            Engine.Refresh(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        // A RectTransform takes the place of the plain Transform, as in Unity.
        internal void UseTransform(Transform t)
        {
            t.gameObject = this;
            if (transform == null)
            {
                components.Add(t);
            }
            else
            {
                t.localPosition = transform.localPosition;
                t.localRotation = transform.localRotation;
                t.localScale = transform.localScale;
                components[components.IndexOf(transform)] = t;
                transform.destroyed = true;
            }
            transform = t;
        }

        internal void SetParentObject(GameObject value)
        {
            if (parent != null)
                parent.children.Remove(this);
            else
                Engine.roots.Remove(this);
            parent = value;
            if (parent != null)
                parent.children.Add(this);
            else if (!destroyed)
                Engine.roots.Add(this);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        // Active objects only, depth first, this one included.
        public T[] GetComponentsInChildren<T>()
        {
            return Engine.ActiveObjects(this).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var go = this; go != null; go = go.parent)
            {
                var found = go.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        // Calls the named method on every MonoBehaviour of this object, if it is active.
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy)
                return;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(behaviour, methodName);
        }

        /// <summary>
        /// Only the object's own name is matched here; Unity's Find also takes a path with slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.ActiveObjects().FirstOrDefault(go => go.name == name);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.ActiveObjects().FirstOrDefault(go => go.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (gameObject != null)
                    Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool live;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        // Calls the named method after the given seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity runs Awake and OnEnable on the new instance; this stub only calls the constructor.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return gameObject.parent != null ? gameObject.parent.transform : null; }
        }

        // The world position and rotation stay, as with Unity's default.
        public void SetParent(Transform value)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            // Local scale is kept, so world scale changes under a scaled parent; Unity adjusts
            // local scale to keep it.
            gameObject.SetParentObject(value ? value.gameObject : null);
            position = worldPosition;
            rotation = worldRotation;
            Engine.Refresh(gameObject);
        }

        public Transform root
        {
            get { return parent ? parent.root : this; }
        }

        public int childCount
        {
            get { return gameObject.children.Count; }
        }

        public Transform GetChild(int index)
        {
            return gameObject.children[index].transform;
        }

        public Vector3 position
        {
            get { return parent ? parent.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parent ? parent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parent ? parent.rotation * localRotation : localRotation; }
            set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        Vector3 TransformPoint(Vector3 point)
        {
            var inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent ? parent.TransformPoint(inParent) : inParent;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var inParent = parent ? parent.InverseTransformPoint(point) : point;
            var local = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }
    }

    public struct Rect
    {
        public float width;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// The width is always sizeDelta.x here; Unity's rect also depends on the anchors.
        /// </summary>
        public Rect rect
        {
            get { return new Rect { width = sizeDelta.x }; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scenes are built in code by the host: loading one clears every object of the last one.
        public static void LoadScene(string sceneName)
        {
            // Unity finishes a load on the next frame; here the old objects go at once.
            foreach (var root in Engine.roots.ToArray())
                Object.DestroyImmediate(root);
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.delayed.Clear();
        }
    }
}
