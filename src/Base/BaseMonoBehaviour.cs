using UnityEngine;

namespace Base
{
    /// <summary>
    /// Base of the game's behaviours.
    /// </summary>
    public class BaseMonoBehaviour : MonoBehaviour
    {
    }
}
