// Stand-in for the Unity engine, which cannot be had here: a node of the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private bool active = true;
        /// <summary>
        /// This stub accepts any string as a tag, unlike Unity, which throws for a tag not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            this.transform = AddComponent<Transform>();
            EngineLoop.gameObjects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return this.active; }
        }

        public bool activeInHierarchy
        {
            get { return this.active && !this.destroyed && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating wakes the components that have not awoken yet; deactivating stops the
        /// coroutines of the object and its children.
        /// </summary>
        public void SetActive(bool value)
        {
            if (this.active != value)
            {
                this.active = value;
                if (value)
                {
                    EngineLoop.Awaken(this);
                }
                else
                {
                    foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true))
                    {
                        mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal void SetActiveQuietly(bool value)
        {
            this.active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), true);
        }

        internal Component AddComponent(Type type, bool awake)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            this.components.Add(c);
            if (c is MonoBehaviour mb)
            {
                EngineLoop.behaviours.Add(mb);
            }
            if (awake && this.transform != null && activeInHierarchy)
            {
                c.Wake();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in this.components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in this.components)
            {
                if (c is T found && !c.destroyed)
                {
                    list.Add(found);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] list = GetComponentsInChildren<T>(includeInactive);
            return list.Length > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                list.AddRange(GetComponents<T>());
                for (int i = 0; i < this.transform.childCount; i++)
                {
                    this.transform.GetChild(i).gameObject.CollectInChildren(list, includeInactive);
                }
            }
        }

        /// <summary>
        /// This stub also searches inactive parents, while Unity's GetComponentInParent() without
        /// arguments returns only components on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = this.transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }
}
