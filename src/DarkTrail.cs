/*
 * Moves a particle trail from where it spawned toward the center tile, then stops emitting once it
 * arrives and destroys its object after the last particles die. Start fixes the direction once,
 * and each Update moves the trail a step along both axes.
 */
using System;
using UnityEngine;
using Base;

namespace Game
{
    public class DarkTrail : BaseMonoBehaviour
    {
        public ParticleSystem ps;
        private ParticleSystemRenderer pr;
        public float speed;
        private Vector2 direction;

        private void Awake()
        {
            this.pr = GetComponent<ParticleSystemRenderer>();
        }

        private void Start()
        {
            // The direction is taken once at start, so later moves of the center tile change the
            // target but not the per-axis step sizes.
            this.direction = Utility.GetDirection(TileLogic.instance.centerTile.transform.position, transform.position);
        }

        private void Update()
        {
            // Within 0.1 units of the center the trail stops emitting instead of moving, which
            // lets IsAlive turn false and the object be destroyed.
            if (Utility.Distance(TileLogic.instance.centerTile.transform.position, transform.position) > 0.1f)
            {
                Vector3 pos = new Vector3();

                // Each axis step is the absolute direction component times speed and tile size, so
                // MoveTowards alone sets the heading; the step is zero until the game has started,
                // so the trail waits in place.
                pos.x = Mathf.MoveTowards(transform.position.x,
                                          TileLogic.instance.centerTile.transform.position.x,
                                          Mathf.Abs(this.direction.x) * this.speed * UILogic.instance.config.tileSizeX * (LevelLogic.instance.gameStarted ? Time.deltaTime : 0f));

                pos.y = Mathf.MoveTowards(transform.position.y,
                                          TileLogic.instance.centerTile.transform.position.y,
                                          Mathf.Abs(this.direction.y) * this.speed * UILogic.instance.config.tileSizeY * (LevelLogic.instance.gameStarted ? Time.deltaTime : 0f));

                pos.z = 0f;

                this.pr.sortingOrder = 10000;

                transform.position = pos;
            }
            else
            {
                this.ps.Stop();
            }

            if (!this.ps.IsAlive(true))
            {
                Destroy(this.gameObject);
            }
        }
    }
}
