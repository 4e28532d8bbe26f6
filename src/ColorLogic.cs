/*
 * Keeps the list of palettes and builds, from the chosen one, three ranges of colorRange shades
 * each: dark, desert and grass. Init picks a palette at random; Init(levelData) takes the saved
 * index instead. Either must follow Awake and come before the ranges are read.
 */
using System.Collections.Generic;
using UnityEngine;
using Base;

namespace Game
{
    /// <summary>
    /// The palette in use and the shades of each ground drawn from it.
    /// </summary>
    public class ColorLogic : BaseMonoBehaviour
    {
        public static ColorLogic instance = null;

        public List<ConfigColor> palettes;

        /// <summary>
        /// Shades of each ground.
        /// </summary>
        public int colorRange = 5;

        [HideInInspector]
        public int palette;

        [HideInInspector]
        public ConfigColor configColor;

        [HideInInspector]
        public Color[] darkRange;

        [HideInInspector]
        public Color[] desertRange;

        [HideInInspector]
        public Color[] grassRange;

        private void Awake()
        {
            // The last instance to wake becomes the one other code reaches.
            instance = this;
        }

        public void Init()
        {
            // The int Range excludes its top, so any index from 0 to Count - 1 can be picked;
            // "--seed" makes the pick repeat.
            Use(Random.Range(0, this.palettes.Count));
        }

        public void Init(SaveData.LevelData levelData)
        {
            Use(levelData.palette);
        }

        private void Use(int index)
        {
            this.palette = index;
            this.configColor = this.palettes[index];
            this.darkRange = Shades(this.configColor.darkColorA, this.configColor.darkColorB);
            this.desertRange = Shades(this.configColor.desertColorA, this.configColor.desertColorB);
            this.grassRange = Shades(this.configColor.grassColorA, this.configColor.grassColorB);
        }

        private Color[] Shades(Color from, Color to)
        {
            Color[] shades = new Color[this.colorRange];
            for (int i = 0; i < this.colorRange; i++)
            {
                // With 5 shades the fractions are 0, 0.25, 0.5, 0.75 and 1, from the first colour
                // to the second; with one shade only the first colour is used.
                shades[i] = Color.Lerp(from, to, this.colorRange > 1 ? i / (this.colorRange - 1f) : 0f);
            }
            return shades;
        }
    }
}
