// Stand-in for Unity's engine (UnityEngine): the base Object, with Instantiate, Destroy and Find.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool _destroyed;
        string _name;

        public virtual string name { get => _name; set => _name = value; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, true, position, rotation);
        }

        /// <summary>
        /// Carried out at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.QueueDestroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Objects and components on objects active in the hierarchy, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Objects)
            {
                if (go is T t && go.activeInHierarchy)
                {
                    found.Add(t);
                }
            }
            foreach (Component c in Engine.Components)
            {
                if (c is T t && !c._destroyed && c._gameObject.activeInHierarchy)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Equals here is plain reference equality, so a destroyed object's Equals(null) gives
        /// false, whereas in Unity it gives true, matching ==.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies a GameObject's whole hierarchy (or the one a component is on), then wakes the copy
        /// if its root is active. Fields are copied as Unity serializes them: public and
        /// [SerializeField] ones; a reference into the copied hierarchy points at the copy.
        /// </summary>
        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, null, map);
            root.name = source.name + "(Clone)";
            root.transform._localPosition = place ? position : source.transform.position;
            root.transform._localRotation = place ? rotation : source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            root.SetActive(source.activeSelf);
            return map[original];
        }

        /// <summary>
        /// The copy's root stays inactive until its fields are filled in.
        /// </summary>
        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            Transform from = source.transform;
            GameObject copy = new GameObject(source.name, from.GetType());
            copy._activeSelf = parent != null && source.activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            Transform to = copy.transform;
            to._localPosition = from._localPosition;
            to._localRotation = from._localRotation;
            to._localScale = from._localScale;
            if (parent != null)
            {
                to._parent = parent;
                parent._children.Add(to);
            }
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source._components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.Create(c.GetType());
                }
            }
            foreach (Transform child in from._children)
            {
                CopyTree(child.gameObject, to, map);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(flags))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (serialized && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        object value = field.GetValue(from);
                        // Lists, arrays and plain serializable objects are copied by reference, so
                        // the clone shares them with the original, whereas Unity's serialization
                        // gives the copy its own deep copy and skips field types it cannot
                        // serialize.
                        field.SetValue(to, value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value);
                    }
                }
            }
        }
    }
}
