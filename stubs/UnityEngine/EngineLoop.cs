// Stand-in for the Unity engine, which cannot be had here. The stand-in's own player loop: the host
// calls Step once a frame and Reset between scenes; Unity does this part itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static List<GameObject> gameObjects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> pendingDestroy = new List<Object>();

        /// <summary>
        /// One frame: Start for the scripts that have not started, Update, the coroutines that are
        /// due, then the objects destroyed during the frame.
        /// </summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.started && IsRunning(mb))
                {
                    mb.EngineStart();
                }
            }
            foreach (MonoBehaviour mb in list)
            {
                if (mb.started && IsRunning(mb))
                {
                    mb.EngineUpdate();
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.coroutines.Count > 0 && mb.gameObject.activeInHierarchy)
                {
                    foreach (Coroutine c in mb.coroutines.ToArray())
                    {
                        if (c.Ready())
                        {
                            c.Advance();
                        }
                    }
                }
            }
            DestroyPending();
            Input.EndFrame();
        }

        private static bool IsRunning(MonoBehaviour mb)
        {
            return mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Wakes the components of an active object and its active children, in hierarchy order.
        /// </summary>
        internal static void Awaken(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    c.Wake();
                }
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                if (child.activeInHierarchy)
                {
                    Awaken(child);
                }
            }
        }

        private static void DestroyPending()
        {
            foreach (Object obj in pendingDestroy.ToArray())
            {
                if (obj is GameObject go)
                {
                    if (!go.destroyed)
                    {
                        MarkDestroyed(go);
                        go.transform.SetParent(null);
                    }
                }
                else if (obj is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    if (c is MonoBehaviour mb)
                    {
                        mb.StopAllCoroutines();
                        behaviours.Remove(mb);
                    }
                }
            }
            pendingDestroy.Clear();
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            gameObjects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    behaviours.Remove(mb);
                }
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                MarkDestroyed(go.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Empties the scene, the clock and the input, so that a new scene can be built.
        /// </summary>
        public static void Reset()
        {
            gameObjects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            Camera.all.Clear();
            Time.Reset();
            Input.EndFrame();
        }
    }
}
