/*
 * Garage carousel over _cars. Only the current car object is active, and every change, plus the
 * first Start, raises _onSwitchCar with that car's CarData for listeners.
 */
using System;
using UnityEngine.Events;
using UnityEngine;

public class SwitchCarInGarage : MonoBehaviour
{

    [Serializable]
    public class EventSwitchCar : UnityEvent<CarData> { }

    [SerializeField]       
    GameObject[] _cars;

    int _currentIndex;

    public EventSwitchCar _onSwitchCar;

    public void Start()
    {
        CarData carData = _cars[_currentIndex].GetComponent<CarData>();
        _onSwitchCar.Invoke(carData);
    }

    public void MoveLeft()
    {
        _cars[_currentIndex].SetActive(false);
        // Wraps at both ends: moving left from index 0 goes to the last car, and moving right from
        // the last goes back to 0.
        _currentIndex--;
        if (_currentIndex < 0)
            _currentIndex = _cars.Length - 1;

        _cars[_currentIndex].SetActive(true);

        CarData carData = _cars[_currentIndex].GetComponent<CarData>();
        _onSwitchCar.Invoke(carData);
    }

    public void MoveRight()
    {
        _cars[_currentIndex].SetActive(false);
        _currentIndex++;
        if (_currentIndex > _cars.Length - 1)
            _currentIndex = 0;

        _cars[_currentIndex].SetActive(true);

        CarData carData = _cars[_currentIndex].GetComponent<CarData>();
        _onSwitchCar.Invoke(carData);
    }
}
