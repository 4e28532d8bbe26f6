// Stand-in for the Unity engine, which cannot be had here: a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;

        public Transform transform
        {
            get { return this.gameObject.transform; }
        }

        public override string name
        {
            get { return this.gameObject.name; }
            set { this.gameObject.name = value; }
        }

        public string tag
        {
            get { return this.gameObject.tag; }
            // Any tag is accepted here; Unity throws for a tag that is not defined.
            set { this.gameObject.tag = value; }
        }

        internal void Wake()
        {
            if (!this.awoken && !this.destroyed)
            {
                this.awoken = true;
                EngineAwake();
            }
        }

        internal virtual void EngineAwake()
        {
        }

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return this.gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return this.gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return this.gameObject.GetComponentInParent<T>();
        }
    }
}
