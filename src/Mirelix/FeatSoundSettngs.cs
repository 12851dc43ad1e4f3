using UnityEngine;

namespace Mirelix
{
    /// <summary>
    /// The sound panel shown after a bonus round, before the main game.
    /// </summary>
    public class FeatSoundSettngs : MonoBehaviour
    {
    }
}
