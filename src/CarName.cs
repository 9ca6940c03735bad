/*
 * Shows the selected car's name, passed through XLocalization, in this Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarName : MonoBehaviour
{
    public void OnSwitchCar(CarData carData)
    {
        GetComponent<Text>().text = XLocalization.Get(carData.CarName);
    }
}
