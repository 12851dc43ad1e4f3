/*
 * Reveals what one hole hid: each Show method fills in the optional label and amount texts, or
 * enables the gopher image, then disables the button so the hole cannot be picked again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mirelix
{
    public class HoleButton : MonoBehaviour
    {
        public Button button;
        public Text countText;
        public Text infoText;
        public Image Gopher;
        public AudioClip gopherSound;
        public int hole = -1;

        /// <summary>
        /// Missing texts are skipped, but button is required and is used without a check.
        /// </summary>
        public void ShowFreeGames(int count)
        {
            if(infoText)
            {
                infoText.text = "free games";
                infoText.enabled = true;
            }
            if(countText)
            {
                countText.text = count.ToString();
                countText.enabled = true;
            }
            button.interactable = false;
        }

        public void ShowCredit(int count)
        {
            if(infoText)
            {
                infoText.text = "credits";
                infoText.enabled = true;
            }
            if(countText)
            {
                countText.text = count.ToString();
                countText.enabled = true;
            }
            button.interactable = false;
        }

        public void ShowGopher()
        {
            if(Gopher)
                Gopher.enabled = true;
            button.interactable = false;
        }
    }
}
