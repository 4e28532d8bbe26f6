// Stand-in for the Unity engine, which cannot be had here: a script with Awake, Start, Update and
// coroutines, found by name as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal bool started;
        private Action update;

        internal override void EngineAwake()
        {
            Call("Awake");
        }

        internal void EngineStart()
        {
            this.started = true;
            Call("Start");
            MethodInfo m = FindMethod("Update");
            this.update = m == null ? null : (Action)Delegate.CreateDelegate(typeof(Action), this, m);
        }

        internal void EngineUpdate()
        {
            if (this.update != null)
            {
                this.update();
            }
        }

        private object Call(string method)
        {
            MethodInfo m = FindMethod(method);
            try
            {
                return m == null ? null : m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown by Awake, Start or a coroutine method named by string is
                // rethrown here with its original stack, so it reaches the caller; the bound
                // Update delegate lets its exceptions through as well. Unity instead logs such
                // exceptions and goes on.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private MethodInfo FindMethod(string method)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Call(methodName));
        }

        /// <summary>
        /// Runs the routine up to its first yield at once; on an inactive object it does nothing.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!this.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because " + this.name + " is inactive");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            this.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in this.coroutines)
            {
                c.done = true;
            }
            this.coroutines.Clear();
        }
    }
}
