// Stand-in for the Unity engine, which cannot be had here: the base of every engine object.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return this.objectName; }
            set { this.objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && this == null;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Clones the object's whole GameObject hierarchy; references that point inside it are
        /// remapped to the clones. The clone is awoken if it is active.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // An original that is neither a GameObject nor a Component fails this cast with
            // InvalidCastException, though Unity can instantiate other kinds of asset.
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            clone.transform.localPosition = source.transform.position;
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (clone.activeInHierarchy)
            {
                EngineLoop.Awaken(clone);
            }
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.SetActiveQuietly(source.activeSelf);
            clone.tag = source.tag;
            clone.transform.SetParent(parent, false);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = clone.AddComponent(c.GetType(), false);
                }
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CloneTree(source.transform.GetChild(i).gameObject, clone.transform, map);
            }
            return clone;
        }

        /// <summary>
        /// Copies what Unity would serialize: the public and [SerializeField] fields.
        /// </summary>
        private static void CopyFields(Object source, Object clone, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every public field is copied, even a readonly or [NonSerialized] one that
                    // Unity's serializer leaves out.
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    {
                        object value = f.GetValue(source);
                        if (value is Object o && map.TryGetValue(o, out Object mapped))
                        {
                            value = mapped;
                        }
                        // A value that is not an engine object is assigned as the same instance,
                        // so a list or array field ends up shared by original and clone, whereas
                        // Unity's serialization gives the clone its own copy.
                        f.SetValue(clone, value);
                    }
                }
            }
        }

        /// <summary>
        /// Deferred to the end of the frame, as in Unity.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                EngineLoop.pendingDestroy.Add(obj);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in EngineLoop.gameObjects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }
    }
}
