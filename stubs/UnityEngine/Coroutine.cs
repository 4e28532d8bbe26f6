// Stand-in for the Unity engine, which cannot be had here: a running coroutine. It resumes on a
// later frame: after yield return null, once its WaitForSeconds has passed in scaled time, or once
// the coroutine it yielded has finished.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
        private MonoBehaviour owner;
        private IEnumerator routine;
        private object wait;
        private float waitLeft;
        private int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Advance()
        {
            this.frame = Time.frameCount;
            if (!this.routine.MoveNext())
            {
                this.done = true;
                this.owner.coroutines.Remove(this);
                return;
            }
            if (this.done)
            {
                return;
            }
            this.wait = this.routine.Current;
            if (this.wait is IEnumerator nested)
            {
                this.wait = this.owner.StartCoroutine(nested);
            }
            this.waitLeft = this.wait is WaitForSeconds w ? w.seconds : 0f;
        }

        internal bool Ready()
        {
            if (this.done || this.frame == Time.frameCount)
            {
                return false;
            }
            if (this.wait is Coroutine c)
            {
                return c.done;
            }
            this.waitLeft -= Time.deltaTime;
            return this.waitLeft <= 0f;
        }
    }
}
