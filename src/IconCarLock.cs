/*
 * Lock icon over a garage car. It is shown, with its price, only when the car's Id is not 0 and is
 * not saved in PlayerPrefs. Clicking it opens the purchase panel if the player has enough money;
 * otherwise it plays the LockAnimation trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconCarLock : MonoBehaviour
{
    CarData _currentCarData;

    [SerializeField]
    GameObject _cost;
    public PanelBuy panelBuy;

    public void OnSwitchCar(CarData carData)
    {
        _currentCarData = carData;

        if (carData.Id == 0)
        {
            gameObject.SetActive(false);
            _cost.SetActive(false);
        }
        else
        {
            if (PlayerPrefs.HasKey(carData.Id.ToString()))
            {
                gameObject.SetActive(false);
                _cost.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                _cost.SetActive(true);
            }
        }
    }

    public void OnButtonLockClick()
    {
        // Checked here only before opening; PanelBuy checks the money again on confirm.
        if (CharParameters_Kostil.inst.Money >= _currentCarData.Cost)
        {
            panelBuy.gameObject.SetActive(true);
        }
        else
        {

            GetComponent<Animator>().SetTrigger("LockAnimation");
        }

    }
}
