// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, Transform): not Unity's code, only what the game's scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsDestroyed { get { return destroyed; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) {
            bool aNull = ReferenceEquals(a, null) || a.IsDestroyed;
            bool bNull = ReferenceEquals(b, null) || b.IsDestroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static void Destroy(Object obj) {
            Engine.Destroy(obj);
        }

        public static void Destroy(Object obj, float delay) {
            Engine.DestroyLater(obj, delay);
        }

        /// <summary>
        /// A child object marks its whole root as kept here. Unity's DontDestroyOnLoad works only
        /// on root GameObjects and only warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.Root.kept = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
            GameObject copy = Clone(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.SetParent(parent);
            Engine.Wake(copy);
            return copy;
        }

        private static GameObject Clone(GameObject original, Transform parent) {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.SetParent(parent);
            foreach (Component c in original.components.Where(c => !(c is Transform))) {
                copy.components.Add(c.CloneFor(copy));
            }
            foreach (Transform child in original.transform.children.ToList()) {
                Clone(child.gameObject, copy.transform);
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Component {
            return Engine.Active<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool kept;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal GameObject Root {
            get { return transform.parent == null ? this : transform.parent.gameObject.Root; }
        }

        // In the scene, active, and not part of a prefab: the frame loop calls only these.
        internal bool Live {
            get { return !destroyed && activeInHierarchy && !Root.prefab; }
        }

        public void SetActive(bool value) {
            if (activeSelf == value) {
                return;
            }
            bool wasLive = Live;
            activeSelf = value;
            if (Live && !wasLive) {
                Engine.Wake(this);
            } else if (wasLive && !Live) {
                Engine.Sleep(this, false);
            }
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && Live) {
                Engine.Wake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Inactive children are searched too. Unity's one-argument GetComponentInChildren skips
        /// components on inactive GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component {
            T own = GetComponent<T>();
            return own ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public bool CompareTag(string tag) {
            return this.tag == tag;
        }

        public void SendMessage(string methodName, object value) {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
                Engine.Call(behaviour, methodName, value);
            }
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) {
            return Engine.objects.FirstOrDefault(o => o.Live && o.tag == tag);
        }
    }

    public class Component : Object {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }

        public Transform transform { get { return owner.transform; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        internal override bool IsDestroyed { get { return destroyed || owner.destroyed; } }

        public T GetComponent<T>() where T : Component {
            return owner.GetComponent<T>();
        }

        internal virtual Component CloneFor(GameObject copy) {
            // Every field is copied as it stands, so references to the original's own objects
            // still point at the original. Unity's Instantiate copies serialized fields and remaps
            // such references onto the copy.
            Component clone = (Component)MemberwiseClone();
            clone.owner = copy;
            return clone;
        }
    }

    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public class Transform : Component {
        private Vector3 worldPosition;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        // Children move with their parent.
        public Vector3 position {
            get { return worldPosition; }
            set {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) {
                    child.position += delta;
                }
            }
        }

        /// <summary>
        /// Setting rotation leaves children untouched here. In Unity the children turn with their
        /// parent, positions included.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Quaternion localRotation {
            get { return parent == null ? rotation : Quaternion.Inverse(parent.rotation) * rotation; }
        }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void SetParent(Transform newParent) {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void LookAt(Transform target) {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }
}
