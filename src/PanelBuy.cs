/*
 * Purchase confirmation for the car last passed to OnSwitchCar. That call must happen before the
 * panel is enabled, because OnEnable reads the car. Confirming spends the price through
 * AchievementsManager, stores the car's Id as a PlayerPrefs key that marks it owned, and unlocks
 * the garage button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBuy : MonoBehaviour
{

    [SerializeField]
    GameObject _cost;
    [SerializeField]
    IconCarLock iconCarLock;
    [SerializeField]
    ButtonGoGarage buttonGoGarage;

    [SerializeField]
    Text textCost;
    [SerializeField]
    Text textDescription;

    CarData _currentCarData;

    public void OnSwitchCar(CarData carData)
    {
        _currentCarData = carData;
    }

    public void OnEnable()
    {
        textDescription.text = XLocalization.Get("Purchase") + ": " + _currentCarData.CarName;
        textCost.text = XLocalization.Get("Price") + ": " + _currentCarData.Cost.ToString();
    }

    public void OnButtonOkClick()
    {
        if (CharParameters_Kostil.inst.Money >= _currentCarData.Cost)
        {
            DoBuyCar(_currentCarData);
        }
    }
	
    public void DoBuyCar(CarData carData)
    {
        AchievementsManager.RemoveGold(carData.Cost);

        // The key is the id alone; IconCarLock and ButtonGoGarage test only whether it exists.
        PlayerPrefs.SetInt(_currentCarData.Id.ToString(), 1);
        PlayerPrefs.Save();

        iconCarLock.gameObject.SetActive(false);

        buttonGoGarage.GetComponent<Button>().interactable = true;

        _cost.gameObject.SetActive(false);

    }

}
