using UnityEngine;
using UnityEngine.UI;

namespace Mirelix
{
    /// <summary>
    /// Base of the pop-up windows; the holes and other controls are the window's child objects.
    /// </summary>
    public class PopUpsController : MonoBehaviour
    {
        public virtual void RefreshWindow()
        {
        }

        public void CloseWindow()
        {
            gameObject.SetActive(false);
        }

        public void SetControlActivity(bool activity)
        {
            foreach (Button button in GetComponentsInChildren<Button>())
                button.interactable = activity;
        }
    }
}
