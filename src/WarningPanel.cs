/*
 * ShowWarning sets the localized label, shows the warning object and starts a countdown; Update
 * lowers it each frame and hides the warning once it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// Shows a warning for a few seconds when a dark barracks arrives.
    /// </summary>
    public class WarningPanel : UIPanel
    {
        public GameObject warning;
        public Text label;
        public float warningTime = 4f;

        /// <summary>
        /// Seconds left; it keeps falling below zero after the warning hides, until ShowWarning
        /// resets it.
        /// </summary>
        private float time;

        public void ShowWarning()
        {
            this.label.text = TextLogic.instance.GetText("warning");
            this.warning.SetActive(true);
            this.time = this.warningTime;
        }

        private void Update()
        {
            this.time -= Time.deltaTime;
            if (this.warning.activeSelf && this.time <= 0f)
            {
                this.warning.SetActive(false);
            }
        }
    }
}
