using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// The time to the next dark barracks; never shown while hidden.
    /// </summary>
    public class SpawnPanel : UIPanel
    {
        public Image fill;

        [HideInInspector]
        public bool hidden = true;

        public override void Show(bool show)
        {
            base.Show(show && !this.hidden);
        }

        public void UpdateSpawnTime(float fraction)
        {
            this.fill.fillAmount = fraction;
        }
    }
}
