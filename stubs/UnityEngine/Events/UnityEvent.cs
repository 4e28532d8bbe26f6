// Stand-in for the Unity engine, which cannot be had here: an event with listeners.
namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            this.listeners += call;
        }

        public void Invoke()
        {
            if (this.listeners != null)
            {
                this.listeners();
            }
        }
    }
}
