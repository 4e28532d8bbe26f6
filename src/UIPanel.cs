using Base;

namespace Game
{
    /// <summary>
    /// A panel of the level's UI, shown and hidden as a whole.
    /// </summary>
    public class UIPanel : BaseMonoBehaviour
    {
        public virtual void Show(bool show)
        {
            gameObject.SetActive(show);
        }
    }
}
