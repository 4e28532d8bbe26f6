/*
 * Shows a trunk sprite on structure tiles and plays its grow and wither animations with one fixed
 * controller. StartTransformIn tints and activates the trunk, keeps it only for structure tile
 * types and sets "AnimState" to 0, then to 1 after one second. StartTransformOut sets state 2 and
 * hides the trunk one second later.
 */
using UnityEngine;
using Base;
using System.Collections;

namespace Game
{
	public class LayerTrunk : BaseMonoBehaviour {

		public RuntimeAnimatorController trunkAnimator;

		private Tile parentTile;
		private Animator animator;
		private SpriteRenderer sr;

		void Awake()
		{
			this.parentTile = GetComponentInParent<Tile> ();
			this.animator = GetComponent<Animator> ();
			this.animator.runtimeAnimatorController = this.trunkAnimator;
			// The trunk stays hidden and untinted until StartTransformIn runs.
			gameObject.SetActive (false);
			this.sr = GetComponent<SpriteRenderer> ();
		}

		public void UpdateColors()
		{
			this.sr.color = ColorLogic.instance.configColor.trunkColor;
		}

		public void StartTransformOut ()
		{
			StopAllCoroutines ();
			if (this.animator.isInitialized && this.animator.runtimeAnimatorController != null) {
				this.animator.SetInteger ("AnimState", 2);
			}
			// A hidden trunk starts no WaitOut, so no delayed EndTransformOut follows.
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
			gameObject.SetActive (false);
		}

		public void StartTransformIn ()
		{
			StopAllCoroutines ();
			UpdateColors ();
			gameObject.SetActive (true);
			// Seven structure types keep the trunk, dark barracks included. Altars and every other
			// type hide it, and a hidden trunk starts no WaitIn coroutine.
			switch (this.parentTile.type) {
			case TileType.SEEDER:
				break;
			case TileType.WATER_EXTRACTOR:
				break;
			case TileType.NUTRIENT_EXTRACTOR:
				break;
			case TileType.PROTECTOR:
				break;
			case TileType.BARRACKS:
				break;
			case TileType.SAGE:
				break;
			case TileType.DARK_BARRACKS:
				break;
			default:
				gameObject.SetActive (false);
				break;
			}
			if (this.animator.isInitialized && this.animator.runtimeAnimatorController != null) {
				this.animator.SetInteger ("AnimState", 0);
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
			if (this.animator.isInitialized && this.animator.runtimeAnimatorController != null) {
				this.animator.SetInteger ("AnimState", 1);
			}
		}
	}
}
