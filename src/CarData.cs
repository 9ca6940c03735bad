/*
 * Read-only record of one garage car, set in the Inspector: id, name key, price and the prefab
 * spawned for driving.
 */
using UnityEngine;

public class CarData : MonoBehaviour
{

    [SerializeField]
    int _id;
    [SerializeField]
    string _carName;
    [SerializeField]
    int _carCost;
    [SerializeField]
    GameObject _prefabCar;


    public string CarName
    {
        get { return _carName; }
    }

    public int Cost
    {
        get { return _carCost; }
    }

    public GameObject Prefab
    {
        get { return _prefabCar; }
    }

    public int Id
	{
		get { return _id; }
	}
}
