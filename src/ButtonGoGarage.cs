/*
 * Garage button that takes the player from car selection into the game. While it is active, it
 * hides the minimap, jump and car buttons every frame. OnSwitchCar enables it only for the car
 * with Id 0, or for a car whose Id is stored as a PlayerPrefs key. OnClick replaces any existing
 * ambulance with the selected car's prefab at START_GAME, seats the player in it, closes the
 * garage UI and starts the main game.
 */
using UnityEngine;
using UnityEngine.UI;
using AmbulanceDriver;
using UnityStandardAssets.Characters.ThirdPerson;

public class ButtonGoGarage : MonoBehaviour
{
    CarData _carData;
    [SerializeField]
    GameObject _minimap;
    [SerializeField]
    GameObject _jumpButton;
    [SerializeField]
    GameObject _carButton;
    [SerializeField]
    GameObject _fireGame;
    float _lastTimeScale;

    float _lastSpeedAnimator;

    void Start()
    {
        // References left empty in the Inspector are looked up by object name.
        if (!_minimap)
            _minimap = GameObject.Find("MiniMap");

        if (!_jumpButton)
            _jumpButton = GameObject.Find("JumpButton");

        if (!_carButton)
            _carButton = GameObject.Find("CarButton");
    }

    void OnEnable()
    {
        // Stores the player's animator speed on enable, so OnClick can restore it when leaving the
        // garage.
        _lastSpeedAnimator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().speed;

    }

    // Update is called once per frame
    void Update()
    {
        if (_minimap && _minimap.activeSelf)
            _minimap.SetActive(false);

        if (_jumpButton && _jumpButton.activeSelf)
            _jumpButton.SetActive(false);

        if (_carButton && _carButton.activeSelf)
            _carButton.SetActive(false);
    }

    public void OnSwitchCar(CarData carData)
    {
        _carData = carData;

        if (carData.Id == 0)
        {
            GetComponent<Button>().interactable = true;
        }
        else
        {
            if (PlayerPrefs.HasKey(carData.Id.ToString()))
                GetComponent<Button>().interactable = true;
            else
                GetComponent<Button>().interactable = false;
        }
    }

    public void OnClick()
    {
        // Only one ambulance exists at a time; the previous one is destroyed before the new one
        // spawns.
        if (CarAmbulance.currentCarAmbulance)
        {
            Destroy(CarAmbulance.currentCarAmbulance.gameObject);
        }

        Transform tr = GameObject.Find("START_GAME").transform;
        GameObject currentCarAmbulance = Instantiate(_carData.Prefab, tr.position, tr.rotation);
        Transform ambulanceDriver = GameObject.FindGameObjectWithTag("Player").transform;
		ambulanceDriver.GetComponent<GTAThirdPersonCharacter>().SitInCar(currentCarAmbulance.transform, true);
        transform.root.gameObject.SetActive(false);
        _fireGame.SetActive(true);
        _minimap.SetActive(true);


        ambulanceDriver.GetComponent<Animator>().speed = _lastSpeedAnimator;
    }
}
