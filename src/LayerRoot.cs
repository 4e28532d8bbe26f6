/*
 * Shows the root link between a tile and one neighbour, or the tile's own centre root, and plays
 * its grow and wither animations. Each root works out its neighbour tile from its side and the
 * parent tile's grid position, then finds the root on that tile that faces back. StartTransformIn
 * and StartTransformOut set the "AnimState" integer and may pass the change once to the facing
 * root. Each also starts a one-second coroutine that calls the matching End method. The connected
 * flag records whether the root is showing, and it gates what each step does.
 */
using UnityEngine;
using Base;
using System.Collections;

namespace Game
{
	public class LayerRoot : BaseMonoBehaviour {

		/// <summary>
		/// Which edge of the parent tile this root sits on. A CENTER root has no neighbour and
		/// shows only when the tile holds a friendly structure.
		/// </summary>
		public RootSide side;
		public RuntimeAnimatorController rootAnimator;

		private Tile parentTile;
		private Animator animator;
		private bool connected;
		private LayerRoot connectedRoot;
		/// <summary>
		/// Both caches fill lazily and are kept once found. A null result is looked up again on the
		/// next call.
		/// </summary>
		private Tile connectedTile;
		private SpriteRenderer sr;

		void Awake()
		{
			this.parentTile = GetComponentInParent<Tile> ();
			this.animator = GetComponent<Animator> ();
			this.animator.runtimeAnimatorController = this.rootAnimator;
			// The root starts hidden until StartTransformIn connects it. Awake keeps running after
			// the deactivation, so the renderer is still fetched and tinted.
			gameObject.SetActive (false);
			this.sr = GetComponent<SpriteRenderer> ();
			this.sr.color = ColorLogic.instance.configColor.rootColor;
		}

		public void UpdateColors()
		{
			this.sr.color = ColorLogic.instance.configColor.rootColor;
		}

		private LayerRoot GetConnectedRoot ()
		{
			if (this.connectedRoot == null) {
				Tile t = GetConnectedTile ();
				if (t != null) {
					// If more than one root on the neighbour faces back, the last one in rootLayer
					// wins. A CENTER root matches nothing.
					foreach (LayerRoot root in t.rootLayer) {
						if (this.side == RootSide.LEFT && root.side == RootSide.RIGHT) {
							this.connectedRoot = root;
						} else if (this.side == RootSide.RIGHT && root.side == RootSide.LEFT) {
							this.connectedRoot = root;
						} else if (this.side == RootSide.TOP && root.side == RootSide.BOTTOM) {
							this.connectedRoot = root;
						} else if (this.side == RootSide.BOTTOM && root.side == RootSide.TOP) {
							this.connectedRoot = root;
						}
					}
				}
			}
			return this.connectedRoot;
		}

		private Tile GetConnectedTile ()
		{
			if (this.connectedTile == null) {
				// LEFT and RIGHT step x by one, TOP adds one to y and BOTTOM subtracts one. For a
				// tile at (4, 7), a TOP root looks up (4, 8). CENTER leaves the result null.
				if (this.side == RootSide.LEFT) {
					this.connectedTile = TileLogic.instance.GetTile (this.parentTile.posX - 1, this.parentTile.posY);
				} else if (this.side == RootSide.RIGHT) {
					this.connectedTile = TileLogic.instance.GetTile (this.parentTile.posX + 1, this.parentTile.posY);
				} else if (this.side == RootSide.TOP) {
					this.connectedTile = TileLogic.instance.GetTile (this.parentTile.posX, this.parentTile.posY + 1);
				} else if (this.side == RootSide.BOTTOM) {
					this.connectedTile = TileLogic.instance.GetTile (this.parentTile.posX, this.parentTile.posY - 1);
				}
			}
			return this.connectedTile;
		}

		//---

		public void StartTransformOut (bool propagate)
		{
			StopAllCoroutines ();
			if (this.connected) {
				if (this.animator.isInitialized && this.animator.runtimeAnimatorController != null) {
					// State 3 marks the root that started withering, and state 4 marks the
					// neighbour it was passed to.
					this.animator.SetInteger ("AnimState", propagate ? 3 : 4);
				}
				if (propagate && GetConnectedRoot () != null) {
					// Passing false stops the neighbour from handing the change back, so
					// propagation goes only one step.
					GetConnectedRoot ().StartTransformOut (false);
				}
			}
			// Unity cannot start a coroutine on an inactive object, so a hidden root gets no
			// delayed EndTransformOut.
			if (gameObject.activeInHierarchy) {
				StartCoroutine ("WaitOut");
			}
		}

		IEnumerator WaitOut ()
		{
			yield return new WaitForSeconds (1f);
			EndTransformOut ();
		}

		public void EndTransformOut ()
		{
			StopAllCoroutines ();
			if (this.connected) {
				this.connected = false;
				gameObject.SetActive (false);
			}
		}

		public void StartTransformIn (bool propagate)
		{
			StopAllCoroutines ();
			if (!this.connected) {
				if (HasFriendlyStructure ()) {
					// A friendly structure connects only the CENTER root. An edge root stays
					// unconnected here and is tested against its neighbour next.
					this.connected = this.side == RootSide.CENTER;
				}
				// An edge link needs this tile and the neighbour both tagged Friendly, and neither
				// may be an altar. CENTER has no neighbour tile, so this test never connects it.
				if (this.parentTile.tag == "Friendly" && this.parentTile.type != TileType.ALTAR
					&& GetConnectedTile () != null && GetConnectedTile ().tag == "Friendly"
					&& GetConnectedTile ().type != TileType.ALTAR) {
					this.connected = true;
				}
				if (this.connected) {
					gameObject.SetActive (true);
					if (this.animator.isInitialized && this.animator.runtimeAnimatorController != null) {
						// State 1 goes to the root that started growing, and state 0 to the
						// neighbour reached by propagation.
						this.animator.SetInteger ("AnimState", propagate ? 1 : 0);
					}
				} else {
					gameObject.SetActive (false);
				}
				if (propagate && GetConnectedRoot () != null) {
					GetConnectedRoot ().StartTransformIn (false);
				}
			}
			if (gameObject.activeInHierarchy) {
				StartCoroutine ("WaitIn");
			}
		}

		IEnumerator WaitIn ()
		{
			yield return new WaitForSeconds (1f);
			EndTransformIn ();
		}

		public void EndTransformIn ()
		{
			StopAllCoroutines ();
			if (this.connected) {
				if (this.animator.isInitialized && this.animator.runtimeAnimatorController != null) {
					// After the one-second wait, a connected root moves to state 2.
					this.animator.SetInteger ("AnimState", 2);
				}
			}
		}

		private bool HasFriendlyStructure ()
		{
			// Six structure types count here. DARK_BARRACKS and ALTAR do not.
			return this.parentTile.type == TileType.PROTECTOR || this.parentTile.type == TileType.SEEDER 
				|| this.parentTile.type == TileType.SAGE 
				|| this.parentTile.type == TileType.BARRACKS 
				|| this.parentTile.type == TileType.WATER_EXTRACTOR 
				|| this.parentTile.type == TileType.NUTRIENT_EXTRACTOR;
		}
	}
}
