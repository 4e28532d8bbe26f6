using Base;

namespace Game
{
    /// <summary>
    /// Behind the map: a click on it closes the build menu.
    /// </summary>
    public class BackPlane : BaseMonoBehaviour
    {
        public void Press()
        {
            UILogic.instance.buildMenu.Hide();
        }
    }
}
