/*
 * Drives the garage: cycling through the three cars, buying one and confirming, and pressing go to
 * start a shift. Commands are button names passed to scene.Run. Results are read from car
 * visibility, Play.Shown labels, the lock button, PlayerPrefs and
 * CharParameters_Kostil.inst.Money. Play.NewScene clears PlayerPrefs first, so each test starts
 * with no car bought.
 */
using System.Linq;
using AmbulanceDriver;
using UnityEngine;
using Xunit;

public class GarageTests
{
    /// <summary>
    /// The first three children of the Cars object, in switching order.
    /// </summary>
    static GameObject[] Cars()
    {
        return Enumerable.Range(0, 3).Select(i => GameObject.Find("Cars").transform.GetChild(i).gameObject).ToArray();
    }

    [Fact]
    public void SwitchingShowsOneCarAtATimeAndWrapsBothWays()
    {
        var scene = Play.NewScene();
        Assert.Equal("Ambulance", Play.Shown("CarName"));
        Assert.Null(Play.Shown("CarCost"));
        Assert.True(scene.go.interactable);

        // Going left from the first car wraps to the last, a locked car that costs 1500 and
        // disables go.
        scene.Run("left");
        Assert.Equal(new[] { false, false, true }, Cars().Select(c => c.activeSelf));
        Assert.Equal("Rescue jeep", Play.Shown("CarName"));
        Assert.Equal("1500", Play.Shown("CarCost"));
        Assert.True(scene.lockButton.gameObject.activeSelf);
        Assert.False(scene.go.interactable);

        // Going right from the last car wraps to the first, which needs no lock.
        scene.Run("right");
        Assert.Equal(new[] { true, false, false }, Cars().Select(c => c.activeSelf));
        Assert.False(scene.lockButton.gameObject.activeSelf);
    }

    [Fact]
    public void BuyingACarTakesItsCostAndKeepsItOwned()
    {
        var scene = Play.NewScene();
        // 600 − 500 for the van leaves 100.
        CharParameters_Kostil.inst.Money = 600;
        scene.Run("right");
        scene.Run("lock");
        Assert.Equal("Purchase: Rescue van", Play.Shown("TextDescription"));
        Assert.Equal("Price: 500", Play.Shown("TextCost"));

        scene.Run("ok");
        Assert.Equal(100, CharParameters_Kostil.inst.Money);
        // Ownership is stored in PlayerPrefs under the car's index as the key, here 1 for the
        // second car.
        Assert.True(PlayerPrefs.HasKey("1"));
        Assert.False(scene.lockButton.gameObject.activeSelf);
        Assert.Null(Play.Shown("CarCost"));
        Assert.True(scene.go.interactable);

        scene.Run("right");
        // Leaving the bought car and coming back keeps its lock hidden.
        scene.Run("left");
        Assert.False(scene.lockButton.gameObject.activeSelf);
    }

    [Fact]
    public void ShortMoneyShakesTheLockAndBuysNothing()
    {
        var scene = Play.NewScene();
        // 400 is short of the van's 500, so the purchase panel stays shut and the lock animates
        // instead.
        CharParameters_Kostil.inst.Money = 400;
        scene.Run("right");
        scene.Run("lock");
        Assert.Null(Play.Shown("TextCost"));
        Assert.True(scene.lockButton.GetComponent<Animator>().GetBool("LockAnimation"));

        // The panel checks the money again on confirm.
        scene.ok.transform.parent.gameObject.SetActive(true);
        scene.Run("ok");
        Assert.Equal(400, CharParameters_Kostil.inst.Money);
        Assert.False(PlayerPrefs.HasKey("1"));
        Assert.False(scene.go.interactable);
    }

    [Fact]
    public void GoReplacesTheAmbulanceWithTheChosenCarAndStartsTheShift()
    {
        var scene = Play.NewScene();
        scene.Run("go");
        var first = CarAmbulance.currentCarAmbulance;
        // The new car is a clone of Ambulance1 placed at START_GAME, with the player parented to
        // it.
        Assert.Equal("Ambulance1(Clone)", first.name);
        Assert.Equal(GameObject.Find("START_GAME").transform.position, first.transform.position);
        Assert.Equal(first.transform, scene.player.transform.parent);
        Assert.False(scene.garage.activeSelf);
        Assert.True(scene.fireGame.activeSelf);
        Assert.Equal("04:00", Play.Shown("Timer"));
        Assert.Equal(1, scene.player.GetComponent<Animator>().speed);

        // SitInCar(null, true) and reopening the garage prepare a second go.
        scene.player.GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().SitInCar(null, true);
        scene.garage.SetActive(true);
        scene.Run("go");
        // After the second go, the first car is expected to compare equal to null with ==, and the
        // current car is a different object.
        Assert.True(first == null);
        Assert.NotSame(first, CarAmbulance.currentCarAmbulance);
    }
}
