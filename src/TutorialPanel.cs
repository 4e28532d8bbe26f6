using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// The tutorial's steps, one text each; its next button advances them. Once done it stays
    /// hidden, with its step past the last.
    /// </summary>
    public class TutorialPanel : UIPanel
    {
        public Text label;
        public Button nextButton;
        public int steps = 6;

        [UnityEngine.HideInInspector]
        public int step;

        private void Awake()
        {
            this.nextButton.onClick.AddListener(Next);
        }

        public override void Show(bool show)
        {
            if (!SaveData.ShouldShowTutorial())
            {
                this.step = this.steps;
            }
            base.Show(show && this.step < this.steps);
            if (this.step < this.steps)
            {
                this.label.text = TextLogic.instance.GetText("tutorial" + this.step);
            }
        }

        public void Next()
        {
            this.step++;
            if (this.step >= this.steps)
            {
                SaveData.SettingsData settings = SaveData.GetSettingsData();
                settings.tutorialDone = true;
                SaveData.SaveSettingsData(settings);
            }
            Show(true);
        }
    }
}
