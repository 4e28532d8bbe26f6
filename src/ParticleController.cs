/*
 * Wraps a particle effect with helpers that recolor and reorder every child system, and a restart
 * that watches for the effect to end. After Init, a coroutine checks every half second and, once
 * the main system and its children are dead, hands the object to ParticleLogic's pool or destroys
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class ParticleController : MonoBehaviour
    {
        public ParticleSystem ps;

        public bool pool;

        public void SetColor(Color color)
        {
            var list = GetComponentsInChildren<ParticleSystem>();

            for (int i = 0; i < list.Length; i++)
            {
                // Only RGB is replaced; each system keeps its own alpha.
                list[i].startColor = new Color(color.r, color.g, color.b, list[i].startColor.a);
            }
        }

        public void SetOrderInLayer(int order)
        {
            var list = GetComponentsInChildren<ParticleSystemRenderer>();

            for (int i = 0; i < list.Length; i++)
            {
                list[i].sortingOrder = order;
            }
        }

        public void Init()
        {
            // Stops any earlier watcher, so a reused pooled object does not run two checks at
            // once.
            StopAllCoroutines();

            ParticleSystem[] list = GetComponentsInChildren<ParticleSystem>();

            for (int i = 0; i < list.Length; i++)
            {
                list[i].Clear();
                list[i].Play(true);
            }

            // The object is activated before the coroutine starts, because Unity cannot start a
            // coroutine on an inactive object.
            gameObject.SetActive(true);

            StartCoroutine("CheckIfAlive");
        }

        private IEnumerator CheckIfAlive()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.5f);

                // IsAlive(true) includes child systems, so a long-lived child keeps the whole
                // effect alive.
                if (!this.ps.IsAlive(true))
                {
                    if (this.pool)
                    {
                        ParticleLogic.instance.PoolParticleController(this);
                    }
                    else
                    {
                        Destroy(this.gameObject);
                    }
                }
            }
        }
    }
}
