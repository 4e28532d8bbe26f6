using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// The menu a level starts on: mode buttons and Play. Each label's object is named after its
    /// text's key.
    /// </summary>
    public class MainMenuPanel : UIPanel
    {
        public Button easyButton;
        public Button normalButton;
        public Button hardButton;
        public Button playButton;

        private void Awake()
        {
            this.easyButton.onClick.AddListener(() => LevelLogic.instance.gameMode = GameMode.EASY);
            this.normalButton.onClick.AddListener(() => LevelLogic.instance.gameMode = GameMode.NORMAL);
            this.hardButton.onClick.AddListener(() => LevelLogic.instance.gameMode = GameMode.HARD);
            this.playButton.onClick.AddListener(LevelLogic.instance.FirstZoomIn);
        }

        public override void Show(bool show)
        {
            base.Show(show);
            LoadData();
        }

        /// <summary>
        /// The labels in the current language.
        /// </summary>
        public void LoadData()
        {
            foreach (Text label in GetComponentsInChildren<Text>(true))
            {
                label.text = TextLogic.instance.GetText(label.name);
            }
        }
    }
}
