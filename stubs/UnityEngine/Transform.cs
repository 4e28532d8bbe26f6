// Stand-in for the Unity engine, which cannot be had here: position and hierarchy, with no
// rotation and no scale inheritance.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return this.parentTransform; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            get { return this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.localPosition; }
            set { this.localPosition = this.parentTransform == null ? value : value - this.parentTransform.position; }
        }

        public int childCount
        {
            get { return this.children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException here; Unity throws
            // UnityException instead.
            return this.children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = this.position;
            if (this.parentTransform != null)
            {
                this.parentTransform.children.Remove(this);
            }
            this.parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                this.position = world;
            }
            if (this.gameObject.activeInHierarchy)
            {
                EngineLoop.Awaken(this.gameObject);
            }
        }
    }
}
