using UnityEngine;

namespace Base
{
    /// <summary>
    /// A bar on a prefab whose fill is scaled to the percent.
    /// </summary>
    public class BaseFillBar2D : BaseMonoBehaviour
    {
        public SpriteRenderer fill;

        private float fillPercent = 1f;

        public float percent
        {
            get { return this.fillPercent; }
            set
            {
                this.fillPercent = Mathf.Clamp01(value);
                this.fill.transform.localScale = new Vector3(this.fillPercent, 1f, 1f);
            }
        }

        /// <summary>
        /// Hangs the bar's object under the given object.
        /// </summary>
        public void SetParent(GameObject parent)
        {
            transform.SetParent(parent.transform);
        }

        public void SetColor(Color color)
        {
            this.fill.color = color;
        }
    }
}
