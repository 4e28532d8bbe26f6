using UnityEngine;
using Base;

namespace Game
{
    /// <summary>
    /// A pooled bullet: flies to its target's bulletTarget and deals its damage there, then goes
    /// back to the pool (inactive).
    /// </summary>
    public class ProtectorBullet : BaseMonoBehaviour
    {
        /// <summary>
        /// Tiles a second.
        /// </summary>
        public float speed = 8f;

        [HideInInspector]
        public GameElement target;

        [HideInInspector]
        public GameElement parent;

        [HideInInspector]
        public float damage;

        private void Update()
        {
            if (this.target == null || !this.target.alive)
            {
                gameObject.SetActive(false);
                return;
            }
            Vector3 to = this.target.bulletTarget.transform.position;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(to.x, to.y, transform.position.z), this.speed * UILogic.instance.config.tileSizeX * Time.deltaTime);
            if (Utility.Distance(transform.position, to) < 0.01f)
            {
                this.target.TakeDamage(this.damage, this.parent);
                gameObject.SetActive(false);
            }
        }
    }
}
