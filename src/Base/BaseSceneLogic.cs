namespace Base
{
    /// <summary>
    /// Base of a scene's controller.
    /// </summary>
    public class BaseSceneLogic : BaseMonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }
}
