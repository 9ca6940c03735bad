/*
 * Shows the selected car's price as plain text in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarCost : MonoBehaviour
{
    public void OnSwitchCar(CarData carData)
    {
        GetComponent<Text>().text = carData.Cost.ToString();
    }
}
