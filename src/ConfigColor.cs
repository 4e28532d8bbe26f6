/*
 * Holds one serializable palette: a colour for each kind of structure (roots, trunks, altar, the
 * two extractors, protector and barracks) and an A and B colour for each of three grounds. Being
 * [Serializable] lets Unity edit and store the defaults shown here.
 */
using System;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// One palette. Each ground (dark, desert, grass) is shaded between its two colours.
    /// </summary>
    [Serializable]
    public class ConfigColor
    {
        public Color rootColor = new Color(0.45f, 0.3f, 0.15f);
        public Color trunkColor = new Color(0.4f, 0.25f, 0.1f);
        public Color altarColor = new Color(0.8f, 0.8f, 0.9f);
        public Color waterExtractorColor = new Color(0.3f, 0.5f, 0.9f);
        public Color nutrientsExtractorColor = new Color(0.7f, 0.5f, 0.3f);
        public Color protectorColor = new Color(0.8f, 0.3f, 0.3f);
        public Color barrakcsColor = new Color(0.5f, 0.7f, 0.3f);

        /// <summary>
        /// In every default pair, B is a little lighter than A.
        /// </summary>
        public Color darkColorA = new Color(0.15f, 0.1f, 0.2f);
        public Color darkColorB = new Color(0.25f, 0.15f, 0.3f);
        public Color desertColorA = new Color(0.85f, 0.75f, 0.5f);
        public Color desertColorB = new Color(0.95f, 0.85f, 0.6f);
        public Color grassColorA = new Color(0.3f, 0.6f, 0.25f);
        public Color grassColorB = new Color(0.4f, 0.75f, 0.3f);
    }
}
