using System;
using count = System.Int32;
using nid = System.Int32;
using uid = System.Int32;
using path = System.String;
using word = System.String;

namespace Game
{
    [Serializable]
    public class MapResources
    {
        public MapResources()
        {
        }

        /// <summary>
        /// Resource amounts are floats, so they can grow by fractions each frame.
        /// </summary>
        public float seeds;
        public float water;
        public float nutrients;
    }
}
