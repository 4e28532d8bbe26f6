/*
 * Base class for board elements that lazily creates floating bars above itself: a health bar shown
 * only while alive and damaged, and a progress bar shown only while alive and flagged as having
 * progress. Each bar prefab is instantiated once when first needed, parented to the element and
 * placed by config offsets, and afterwards it is only toggled and refilled. TakeDamage and
 * SetTarget are empty virtual hooks for subclasses to fill.
 */
using System;
using Base;
using UnityEngine;

namespace Game
{
    public abstract class GameElement : BaseMonoBehaviour
    {
        [HideInInspector]
        public bool alive;

        [HideInInspector]
        public GameElement blockedBy;

        [HideInInspector]
        public bool hasProgress;

        [HideInInspector]
        public bool moved;

        [HideInInspector]
        public Tile standingTile;

        [HideInInspector]
        public bool isUnit;

        [HideInInspector]
        public bool isHeavy;

        [HideInInspector]
        public bool lookingForTarget;

        [HideInInspector]
        public GameElement target;

        [HideInInspector]
        public float health = 1f;

        [HideInInspector]
        public float maxHealth = 1f;

        [HideInInspector]
        public float progress;

        public GameObject bulletTarget;

        protected GameObject healthBarObject;

        protected GameObject progressBarObject;

        protected BaseFillBar2D healthBar;

        protected BaseFillBar2D progressBar;

        /// <summary>
        /// Callers must invoke this after changing health, maxHealth or alive, because the bar does
        /// not refresh on its own. Example: health 3 of maxHealth 4 shows the bar at 0.75, while
        /// health equal to maxHealth hides it.
        /// </summary>
        public void UpdateHealthBar()
        {
            if (this.alive && this.health < this.maxHealth)
            {
                if (this.healthBarObject == null)
                {
                    this.healthBarObject = Instantiate(UILogic.instance.prefabHealthFillBar);
                    this.healthBar = this.healthBarObject.GetComponentInChildren<BaseFillBar2D>();
                    this.healthBar.SetParent(this.gameObject);

                    // Heavy elements use their own offset whatever isUnit says; the others choose
                    // between the unit and tile offsets.
                    if (this.isHeavy)
                    {
                        this.healthBarObject.transform.localPosition = new Vector3(0f, UILogic.instance.config.heavyHealthBarOffset, 0f);
                    }
                    else
                    {
                        this.healthBarObject.transform.localPosition = new Vector3(0f, this.isUnit ? UILogic.instance.config.unitsHealthBarOffset : UILogic.instance.config.tilesHealthBarOffset, 0f);
                    }

                    // The color is chosen only by whether the tag is exactly "Friendly", and any
                    // other tag gets the enemy color; it is set once at creation, so a later tag
                    // change does not recolor the bar.
                    this.healthBar.SetColor(this.tag == "Friendly" ? UILogic.instance.config.healthBarColorFriendly : UILogic.instance.config.healthBarColorEnemies);
                }

                this.healthBarObject.SetActive(true);
                this.healthBar.percent = this.health / this.maxHealth;
            }
            else
            {
                if (this.healthBarObject != null)
                {
                    this.healthBarObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Like UpdateHealthBar, this must be called after progress, hasProgress or alive change.
        /// </summary>
        public void UpdateProgressBar()
        {
            if (this.alive && this.hasProgress)
            {
                if (this.progressBarObject == null)
                {
                    this.progressBarObject = Instantiate(UILogic.instance.prefabProgressFillBar);
                    this.progressBar = this.progressBarObject.GetComponentInChildren<BaseFillBar2D>();
                    this.progressBar.SetParent(this.gameObject);

                    this.progressBarObject.transform.localPosition = new Vector3(0f, UILogic.instance.config.progressBarOffset, 0f);
                    this.progressBar.SetColor(UILogic.instance.config.progressBarColor);
                }

                this.progressBarObject.SetActive(true);
                // Progress is used directly as the fill fraction, unlike health, which is divided
                // by maxHealth first.
                this.progressBar.percent = this.progress;
            }
            else
            {
                if (this.progressBarObject != null)
                {
                    this.progressBarObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Empty by default; elements that can be damaged override it.
        /// </summary>
        public virtual void TakeDamage(float damage, GameElement source)
        {
        }

        public virtual void SetTarget(GameElement t)
        {
        }
    }
}
