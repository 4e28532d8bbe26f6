using UnityEngine;

namespace Base
{
    /// <summary>
    /// Picks one of a number of divisions, at random or in turn.
    /// </summary>
    public class BaseRandomer
    {
        private int divisions;
        private int next;

        public BaseRandomer(int divisions)
        {
            this.divisions = divisions;
        }

        public int GetRandomDivision()
        {
            return Random.Range(0, this.divisions);
        }

        /// <summary>
        /// The divisions in turn: 0, 1, ..., divisions - 1, then 0 again.
        /// </summary>
        public int GetOrderedDivision()
        {
            int division = this.next;
            this.next = (this.next + 1) % this.divisions;
            return division;
        }
    }
}
