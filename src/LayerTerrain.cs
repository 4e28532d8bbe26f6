/*
 * Tints a tile's ground sprite as desert, grass or dark, and fades between these colours. Each
 * tile picks one random index into ColorLogic's three colour ranges, so neighbouring tiles vary.
 * UpdateTerrain chooses the target colour from the tile's connection state and starts a one-second
 * countdown. Update blends the sprite towards that colour while the game runs. UpdateColors
 * reloads the palettes but keeps the same kind of colour.
 */
using UnityEngine;
using Base;

namespace Game
{
	public class LayerTerrain : BaseMonoBehaviour {
		private Tile parentTile;
		private SpriteRenderer spriteRenderer;
		private Color activeColor;
		private float change;
		private float timeChange = 1f;
		private Color grassColor;
		private Color darkColor;
		private Color desertColor;
		private int range;

		void Awake()
		{
			this.parentTile = GetComponentInParent<Tile> ();
			this.spriteRenderer = GetComponent<SpriteRenderer> ();
			// The integer overload excludes the maximum, so the index runs from 0 to colorRange
			// minus 1.
			range = Random.Range (0, ColorLogic.instance.colorRange);
			UpdateColors ();
			this.activeColor = this.desertColor;
			this.spriteRenderer.color = this.desertColor;
		}

		public void UpdateColors()
		{
			// The flags are taken before the palettes reload, so the kind of colour survives the
			// swap. If two kinds share a value, grass wins because it is checked last. In Awake
			// every colour is still the default, so all three match and activeColor becomes grass
			// until Awake sets it to desert.
			bool wasDark = (this.activeColor == this.darkColor);
			bool wasDesert = (this.activeColor == this.desertColor);
			bool wasGrass = (this.activeColor == this.grassColor);

			this.darkColor = ColorLogic.instance.darkRange [this.range];
			this.desertColor = ColorLogic.instance.desertRange [this.range];
			this.grassColor = ColorLogic.instance.grassRange [this.range];

			if (wasDark) {
				this.activeColor = this.darkColor;
			}
			if (wasDesert) {
				this.activeColor = this.desertColor;
			}
			if (wasGrass) {
				this.activeColor = this.grassColor;
			}

			// While a fade is running, the sprite is left alone, and Update carries it to the new
			// activeColor.
			if (this.parentTile.gameObject.activeSelf == false || this.change == 0f) {
				this.spriteRenderer.color = this.activeColor;
			}
		}

		public void UpdateTerrain()
		{
			// A tile connected with the true flag and not tagged Enemy gets grass. One connected
			// with the false flag gets dark, and any other tile gets desert.
			if (this.parentTile.IsConnected(true) && this.parentTile.tag != "Enemy") {
				if (this.activeColor != this.grassColor) {
					this.activeColor = this.grassColor;
					this.change = this.timeChange;
				}
			} else if (this.parentTile.IsConnected(false)) {
				if (this.activeColor != this.darkColor) {
					this.activeColor = this.darkColor;
					this.change = this.timeChange;
				}
			} else {
				if (this.activeColor != this.desertColor) {
					this.activeColor = this.desertColor;
					this.change = this.timeChange;
				}
			}
			// A hidden tile snaps to its new colour at once.
			if (this.change > 0f && this.parentTile.gameObject.activeSelf == false) {
				this.spriteRenderer.color = this.activeColor;
				this.change = 0f;
			}
		}

		void Update()
		{
			if (this.change > 0f) {
				// The countdown pauses until the game starts.
				this.change -= LevelLogic.instance.gameStarted ? Time.deltaTime : 0f;
				if (this.change <= 0f || this.spriteRenderer.color == this.activeColor) {
					this.spriteRenderer.color = this.activeColor;
					this.change = 0f;
				} else {
					// The current colour is the moving end, so each frame keeps change/timeChange
					// of the remaining gap. With change at 0.75, the sprite moves a quarter of the
					// way to the target on that frame.
					this.spriteRenderer.color = Color.Lerp (this.activeColor, this.spriteRenderer.color, (this.change / this.timeChange));
				}
			}
		}
	}
}
