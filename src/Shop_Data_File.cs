/*
 * Sets up the shop UI at start: when IAP is required, the slot balance gets StartintAmounts on the
 * first run only and only the shop button shows. Otherwise the collect and credit buttons show
 * instead. Later purchases and the panel buttons go through the SlotMenuController found in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class Shop_Data_File : MonoBehaviour
{
    [Header("IAP FUNCTIONALITY ")]
    [Space(5)]

    public bool ISREQUIREDIAP;

    [Header("IAP FUNCTIONALITY ")]
    [Space(5)]

    public GameObject ShopPanel;
    public GameObject CollectButton;
    public GameObject CreditButton;
    public GameObject ShopButton;
    public int StartintAmounts = 0;

    private Mirelix.SlotMenuController slotMenuController;
    void Start()
    {
        // Every balance change here goes through this reference, so a scene without the controller
        // makes those calls throw.
        slotMenuController = FindObjectOfType<Mirelix.SlotMenuController>();

        if (ISREQUIREDIAP)
            IAP_activity();
        else
            ActiveCredit_CollectionButton(true);
    }

    private void IAP_activity()
    {
        ProvideFirstAmount();

        ActiveCredit_CollectionButton(false);
    }

    private void ActiveCredit_CollectionButton(bool isActive)
    {
       
        CollectButton.SetActive(isActive);
        CreditButton.SetActive(isActive);
        // The shop button is always in the opposite state to the other two.
        ShopButton.SetActive(!isActive);

    }

    private void ProvideFirstAmount()
    {
        if (DataFileFor_IAP.FirstTime())
        {
            slotMenuController.AddAmountInBalance(StartintAmounts);
        }
    }

    public void OpenShopPanel()
    {
        ShopPanel.SetActive(true);
    }

    public  void IAPBUTTONAMOUNTSUCESS(int addingAmount)
    {
        slotMenuController.AddAmountInBalance(addingAmount);
    }

    public void BackButtonFromShop()
    {
        ShopPanel.SetActive(false);
    }
}

public static class DataFileFor_IAP
{
    static string FirstAccess = "FirstAccess";
    public static bool FirstTime()
    {
        // GetInt gives 0 for a missing key, so only the first call ever returns true; storing 1
        // keeps later runs false.
        if (PlayerPrefs.GetInt(FirstAccess)==0)
        {
            PlayerPrefs.SetInt(FirstAccess, 1);
            return true;

        }
        else
            return false;
    }
}
