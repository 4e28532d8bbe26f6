using System.Collections.Generic;
using Base;

namespace Game
{
    /// <summary>
    /// The computer player; disabled in the level, where it only keeps the dark barracks.
    /// </summary>
    public class AI : BaseMonoBehaviour
    {
        public List<DarkBarracks> darkBarracksTiles = new List<DarkBarracks>();

        /// <summary>
        /// The list holds the dark barracks on the map, however often it is called.
        /// </summary>
        public void Init()
        {
            this.darkBarracksTiles = new List<DarkBarracks>();
            if (TileLogic.instance.tiles != null)
            {
                foreach (Tile[] column in TileLogic.instance.tiles)
                {
                    foreach (Tile t in column)
                    {
                        DarkBarracks barracks = t.GetComponent<DarkBarracks>();
                        if (barracks != null)
                        {
                            this.darkBarracksTiles.Add(barracks);
                        }
                    }
                }
            }
        }
    }
}
