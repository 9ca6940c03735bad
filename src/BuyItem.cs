/*
 * Shop button that grants an aid kit or an energy drink to the player's CharInventory. The item is
 * paid for either with money, using the price label as the cost, or by watching a rewarded video.
 * On success it shows a localized notification. SubjectReceived then shows the check mark, hides
 * the center object and disables the button, so each button grants its item once. The player is
 * looked up by the Player tag at the moment of purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyItem : MonoBehaviour
{
    public enum TypeObtaining
    {
        GOLD,
        REWARDEDVIDEO
    }

    public enum TypeItem
    {
        AID,
        ENERGETIC
    }

    public TypeObtaining typeObtaining;
    public TypeItem typeItem;

    public Text price;
    public GameObject check;
    public GameObject center;
    
    void Start()
    {
        // The listener is added in code, so no onClick entry is needed on the Button in the scene.
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        switch (typeObtaining)
        {
            case TypeObtaining.REWARDEDVIDEO: RewardedVideoBuyItem(); break;
            case TypeObtaining.GOLD: LocalBuyItem(); break;
        }
    }

    void SubjectReceived()
    {
        check.SetActive(true);
        center.SetActive(false);
        GetComponent<Button>().interactable = false;
    }

    void LocalBuyItem()
    {
       CharInventory charinventory = GameObject.FindGameObjectWithTag("Player").GetComponent<CharInventory>();
        switch (typeItem)
        {
            case TypeItem.AID:
                // The price comes from the label text, so that text must parse as an integer; it
                // is parsed again for the deduction. Example: with 100 money and a price of 40,
                // money becomes 60.
                if(CharParameters_Kostil.inst.Money >= int.Parse(price.text))
                {
                    CharParameters_Kostil.inst.Money -= int.Parse(price.text);
                    charinventory.AidKit++;
                    UINotification.ShowNotification(null,
                    XLocalization.Get("You got a medical aid"), 3, true, null, UINotificationParameters.TopSmall);
                SubjectReceived();
                }
                else { UINotification.ShowNotification(null,
                    XLocalization.Get("idNoMoney"), 3, true, null, UINotificationParameters.TopSmall);}

                break;

            case TypeItem.ENERGETIC:
                if (CharParameters_Kostil.inst.Money >= int.Parse(price.text))
                {
                    CharParameters_Kostil.inst.Money -= int.Parse(price.text);
                    charinventory.EnergyDrink++;
                    UINotification.ShowNotification(null,
                    XLocalization.Get("You got an energy drink"), 3, true, null, UINotificationParameters.TopSmall);
                    SubjectReceived();
                }
                else { UINotification.ShowNotification(null,
                    XLocalization.Get("idNoMoney"), 3, true, null, UINotificationParameters.TopSmall); }
                break;
        }
    }

    void RewardedVideoBuyItem()
    {
        if (AdsManager.Instance != null)
        {
            // Nothing is granted here; the item is only given when AdsManager calls
            // OnRewardedVideoShowing back, and nothing happens at all when no AdsManager exists.
            AdsManager.Instance.ShowRewardedVideo(OnRewardedVideoShowing);
        }
    }

    void OnRewardedVideoShowing()
    {
        CharInventory charinventory = GameObject.FindGameObjectWithTag("Player").GetComponent<CharInventory>();
        switch (typeItem)
        {
            case TypeItem.AID:
                // This path logs analytics and grants the item without touching money.
                MediatorUnityAnalytics.ClickButton("RV_QUEST_Get_Med_Aid");
                MediatorUnityAnalytics.ShowRewardedVideo();
                charinventory.AidKit++;
                
                UINotification.ShowNotification(null,
                    XLocalization.Get("You got a medical aid"), 3, true, null, UINotificationParameters.TopSmall);
                SubjectReceived();
                break;
            case TypeItem.ENERGETIC:
                MediatorUnityAnalytics.ClickButton("RV_QUEST_Get_enegry_drink");
                MediatorUnityAnalytics.ShowRewardedVideo();
                charinventory.EnergyDrink++;
                UINotification.ShowNotification(null,
                    XLocalization.Get("You got an energy drink"), 3, true, null, UINotificationParameters.TopSmall);
                SubjectReceived();
                break;
        }
    }
}
