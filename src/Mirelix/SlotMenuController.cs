using UnityEngine;
using UnityEngine.UI;

namespace Mirelix
{
    /// <summary>
    /// Shows the player's balance, which is kept in PlayerPrefs so that it lasts between runs.
    /// </summary>
    public class SlotMenuController : MonoBehaviour
    {
        public Text balanceText;

        private void Start()
        {
            ShowBalance();
        }

        public void AddAmountInBalance(int amount)
        {
            PlayerPrefs.SetInt("Balance", PlayerPrefs.GetInt("Balance") + amount);
            ShowBalance();
        }

        private void ShowBalance()
        {
            if(balanceText)
                balanceText.text = PlayerPrefs.GetInt("Balance").ToString();
        }
    }
}
