using UnityEngine;

namespace Game
{
    /// <summary>
    /// A dark unit. It stands where it was spawned.
    /// </summary>
    public class Unit : GameElement
    {
        private void Awake()
        {
            this.isUnit = true;
            this.alive = true;
            this.tag = "Enemy";
        }

        private void Start()
        {
            ParticleLogic.instance.GetDarkTreeBirth(transform, this.standingTile.order + 1);
        }

        /// <summary>
        /// At zero health the unit dies: dark tree death effect, out of the enemies, destroyed.
        /// </summary>
        public override void TakeDamage(float damage, GameElement source)
        {
            this.health -= damage;
            UpdateHealthBar();
            if (this.alive && this.health <= 0f)
            {
                this.alive = false;
                UpdateHealthBar();
                ParticleLogic.instance.GetDarkTreeDeath(transform, this.standingTile.order + 1);
                UnitLogic.instance.activeEnemies.Remove(this);
                Destroy(gameObject);
            }
        }
    }
}
