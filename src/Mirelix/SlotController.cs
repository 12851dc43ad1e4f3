using UnityEngine;

namespace Mirelix
{
    /// <summary>
    /// The slot game, which takes a finished bonus round's winnings.
    /// </summary>
    public class SlotController : MonoBehaviour
    {
        public static SlotController Instance;
        public int freeGamesToPlay;

        private void Awake()
        {
            Instance = this;
        }

        public void StartMainFeatureGame(int freeGames, int credit)
        {
            freeGamesToPlay += freeGames;
            FindObjectOfType<SlotMenuController>().AddAmountInBalance(credit);
        }
    }
}
