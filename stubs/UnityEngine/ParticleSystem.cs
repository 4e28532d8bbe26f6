// Stand-in for the Unity engine, which cannot be had here: a particle system emits for its
// duration (or until stopped, when it loops) and is alive while its last particles live, in scaled
// time. duration, startLifetime, loop and playOnAwake are set by the host as the inspector would.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public float startLifetime = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public Color startColor = Color.white;
        private float emitEnd = float.NegativeInfinity;
        private float clearedAt = float.NegativeInfinity;

        internal override void EngineAwake()
        {
            if (this.playOnAwake)
            {
                Play();
            }
        }

        public void Play(bool withChildren = true)
        {
            if (Time.time >= this.emitEnd)
            {
                this.emitEnd = this.loop ? float.PositiveInfinity : Time.time + this.duration;
            }
        }

        public void Stop()
        {
            this.emitEnd = Mathf.Min(this.emitEnd, Time.time);
        }

        public void Clear()
        {
            this.clearedAt = Time.time;
        }

        public bool IsAlive(bool withChildren = true)
        {
            bool alive = Time.time < this.emitEnd || (this.emitEnd > this.clearedAt && Time.time < this.emitEnd + this.startLifetime);
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true))
                {
                    alive |= child != this && child.IsAlive(false);
                }
            }
            return alive;
        }
    }
}
