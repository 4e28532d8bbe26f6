using Base;

namespace Game
{
    /// <summary>
    /// The game's state shared by the scene; LevelLogic.Pause sets paused.
    /// </summary>
    public class StateManager : BaseMonoBehaviour
    {
        public static StateManager instance = null;

        public bool paused;

        private void Awake()
        {
            instance = this;
        }
    }
}
