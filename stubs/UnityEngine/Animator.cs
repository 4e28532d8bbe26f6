// Stand-in for the Unity engine, which cannot be had here: an animator keeps its integer parameters;
// nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        private Dictionary<string, int> integers = new Dictionary<string, int>();

        public bool isInitialized
        {
            get { return this.gameObject.activeInHierarchy && this.runtimeAnimatorController != null; }
        }

        public void SetInteger(string name, int value)
        {
            this.integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return this.integers.TryGetValue(name, out value) ? value : 0;
        }
    }
}
