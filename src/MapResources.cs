/*
 * Serializable holder for seed, water and nutrient amounts.
 */
using System;

namespace Game
{
    [Serializable]
    public class MapResources
    {
        public float seeds;
        public float water;
        public float nutrients;
    }
}
