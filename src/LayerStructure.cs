/*
 * Shows the building sprite on a tile and runs its build and teardown animations, picking the
 * animator controller and tint from the parent tile's type. StartTransformIn activates the object,
 * swaps in the controller for that type and sets "AnimState" to 0, then to 1 after 1.5 seconds.
 * StartTransformOut sets state 2 and hides the object 1.5 seconds later. Each Start and End call
 * first stops running coroutines, so a new transition cancels the pending end of an earlier one.
 */
using UnityEngine;
using Base;
using System.Collections;

namespace Game
{
	public class LayerStructure : BaseMonoBehaviour {

		public RuntimeAnimatorController protectorAnimator;
		public RuntimeAnimatorController barracksAnimator;
		public RuntimeAnimatorController darkBarracksAnimator;
		public RuntimeAnimatorController seederAnimator;
		public RuntimeAnimatorController sageAnimator;
		public RuntimeAnimatorController altarAnimator;
		public RuntimeAnimatorController waterExtractorAnimator;
		public RuntimeAnimatorController nutrientsExtractorAnimator;

		private Tile parentTile;
		private Animator animator;
		private SpriteRenderer sr;

		void Awake()
		{
			this.parentTile = GetComponentInParent<Tile> ();
			this.animator = GetComponent<Animator> ();

			// The structure stays hidden until StartTransformIn. Awake keeps running after the
			// deactivation, so the renderer is still fetched and tinted.
			gameObject.SetActive (false);
			this.sr = GetComponent<SpriteRenderer> ();
			UpdateColors ();
		}

		public void UpdateColors()
		{
			// Sage, seeder and dark barracks colours come from the UI config, and the rest come
			// from the colour config. Any other type leaves the current colour unchanged.
			switch (this.parentTile.type) {
			case TileType.SAGE:
				this.sr.color = UILogic.instance.config.sageColor;
				break;
			case TileType.ALTAR:
				this.sr.color = ColorLogic.instance.configColor.altarColor;
				break;
			case TileType.SEEDER:
				this.sr.color = UILogic.instance.config.seederColor;
				break;
			case TileType.WATER_EXTRACTOR:
				this.sr.color = ColorLogic.instance.configColor.waterExtractorColor;
				break;
			case TileType.NUTRIENT_EXTRACTOR:
				this.sr.color = ColorLogic.instance.configColor.nutrientsExtractorColor;
				break;
			case TileType.PROTECTOR:
				this.sr.color = ColorLogic.instance.configColor.protectorColor;
				break;
			case TileType.BARRACKS:
				this.sr.color = ColorLogic.instance.configColor.barrakcsColor;
				break;
			case TileType.DARK_BARRACKS:
				this.sr.color = UILogic.instance.config.darkBarracksColor;
				break;
			}
		}

		//---

		public void StartTransformOut ()
		{
			StopAllCoroutines ();
			// The trigger is skipped while the animator has no controller or is not initialised.
			if (this.animator.isInitialized && this.animator.runtimeAnimatorController != null) {
				this.animator.SetInteger ("AnimState", 2);
			}
			// A hidden structure cannot start a coroutine, so it gets no delayed EndTransformOut.
			if (gameObject.activeInHierarchy) {
				StartCoroutine ("WaitOut");
			}
		}

		IEnumerator WaitOut ()
		{
			yield return new WaitForSeconds (1.5f);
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

			// The object is activated first. A type with no structure falls to the default branch,
			// which hides it again and keeps whatever controller it had.
			gameObject.SetActive (true);

			switch (this.parentTile.type) {
			case TileType.SAGE:
				this.animator.runtimeAnimatorController = this.sageAnimator;
				break;
			case TileType.ALTAR:
				this.animator.runtimeAnimatorController = this.altarAnimator;
				break;
			case TileType.SEEDER:
				this.animator.runtimeAnimatorController = this.seederAnimator;
				break;
			case TileType.WATER_EXTRACTOR:
				this.animator.runtimeAnimatorController = this.waterExtractorAnimator;
				break;
			case TileType.NUTRIENT_EXTRACTOR:
				this.animator.runtimeAnimatorController = this.nutrientsExtractorAnimator;
				break;
			case TileType.PROTECTOR:
				this.animator.runtimeAnimatorController = this.protectorAnimator;
				break;
			case TileType.BARRACKS:
				this.animator.runtimeAnimatorController = this.barracksAnimator;
				break;
			case TileType.DARK_BARRACKS:
				this.animator.runtimeAnimatorController = this.darkBarracksAnimator;
				break;
			default:
				gameObject.SetActive (false);
				break;
			}

			// Colours are refreshed here because the tile type may have changed since Awake.
			UpdateColors ();

			if (this.animator.isInitialized && this.animator.runtimeAnimatorController != null) {
				this.animator.SetInteger ("AnimState", 0);
			}
			// Only a structure that is still active after the switch schedules EndTransformIn, 1.5
			// seconds later.
			if (gameObject.activeInHierarchy) {
				StartCoroutine ("WaitIn");
			}
		}

		IEnumerator WaitIn ()
		{
			yield return new WaitForSeconds (1.5f);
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
