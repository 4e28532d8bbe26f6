/*
 * Wires its own Button to pause the level, but only after the match has started, and shows or
 * hides itself through UIPanel.Show for its transitions.
 */
using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// The button that pauses with the pause panel.
    /// </summary>
    public class PauseButton : UIPanel
    {
        /// <summary>
        /// Reports whether this GameObject is itself set active, whatever its parents' state.
        /// </summary>
        public bool activeSelf
        {
            get { return gameObject.activeSelf; }
        }

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() =>
            {
                if (LevelLogic.instance.gameStarted)
                {
                    LevelLogic.instance.Pause(true, true);
                }
            });
        }

        public void TransitionIn()
        {
            Show(true);
        }

        public void TransitionOut()
        {
            Show(false);
        }
    }
}
