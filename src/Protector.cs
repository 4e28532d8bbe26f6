/*
 * Drives a protector tile's shooting. While the game runs, it periodically asks UnitLogic for a
 * target within protector range, and it fires a bullet every protector_cycle seconds at a live
 * target in reach. The time counter charges continuously but is capped at one cycle while no
 * target is held, so a new target can be shot at once.
 */
using UnityEngine;
using Base;

namespace Game 
{
	public class Protector : BaseMonoBehaviour
	{
		[HideInInspector]
		public Tile parentTile;
		public float time;
		private float searchTime;

		void Awake()
		{
			// The Tile is taken from this same object, not from a parent.
			this.parentTile = GetComponent<Tile> ();
			this.parentTile.target = null;
			this.parentTile.lookingForTarget = false;
			// Starting two seconds short of a full cycle delays the first shot by about two
			// seconds once a target is in reach.
			this.time = LevelLogic.instance.config.protector_cycle - 2;
		}

		void Update()
		{
			if (!this.parentTile.blockedBy && this.parentTile.alive) {
				if (LevelLogic.instance.gameStarted) {
					this.time += LevelLogic.instance.gameStarted ? Time.deltaTime : 0f;
					if (!this.parentTile.lookingForTarget) {
						this.searchTime += LevelLogic.instance.gameStarted ? Time.deltaTime : 0f;
						// A search is queued once per unitSearchForTargetTime, and not again while
						// lookingForTarget stays set.
						if (this.searchTime >= LevelLogic.instance.config.unitSearchForTargetTime) {
							this.parentTile.lookingForTarget = true;
							UnitLogic.instance.findTargetQueue.Enqueue (new UnitLogic.FindTargetElement (
								this.parentTile, 
								true, 
								true, 
								true, 
								LevelLogic.instance.config.protector_range
							));
							this.searchTime = 0f;
						}
					}
					if (this.parentTile.target != null && 
						this.parentTile.target.alive && 
						Utility.Distance(this.parentTile.bulletTarget.transform.position, this.parentTile.target.bulletTarget.transform.position) < LevelLogic.instance.config.protector_range * UILogic.instance.config.tileSizeX) {
						if (this.time >= LevelLogic.instance.config.protector_cycle) {
							if (Utility.InCamera (this.parentTile.bulletTarget.transform.position)) {
								UILogic.instance.PlaySound ("shoot");
							}
							Shoot (this.parentTile.target);
							// Subtracting keeps the overshoot. With a cycle of 1 and a time of
							// 1.3, 0.3 carries into the next cycle.
							this.time -= LevelLogic.instance.config.protector_cycle;
						}
					} else {
						if (this.time > LevelLogic.instance.config.protector_cycle) {
							this.time = LevelLogic.instance.config.protector_cycle;
						}
						// Setting the search timer to its threshold requests a new target on the
						// next frame.
						this.searchTime = LevelLogic.instance.config.unitSearchForTargetTime;
						this.parentTile.target = null;
					}
				}
			}
		}

		private void Shoot(GameElement g)
		{
			var bullet = UnitLogic.instance.GetProtectorBullet ();
			// Only x and y come from the firing point, and the bullet keeps its own depth.
			bullet.transform.position = new Vector3 (
				this.parentTile.bulletTarget.transform.position.x, 
				this.parentTile.bulletTarget.transform.position.y, 
				bullet.transform.position.z
			);
			bullet.target = g;
			bullet.parent = this.parentTile;
			bullet.damage = LevelLogic.instance.config.protector_damagePerCycle;
		}
	}
}
