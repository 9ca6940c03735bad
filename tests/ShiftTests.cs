/*
 * Plays whole shifts: picking patients up, delivering them to the hospital marker, the shift timer
 * and its added time, running out of time, pausing, and timed prompts. scene.Run issues commands
 * such as go, drive and garage, and Play.Park puts the car straight onto a target for one frame.
 * The asserts read patient visibility through Play.Waiting, labels through Play.Shown, and the
 * shared money, timer and time scale.
 */
using System.Linq;
using AmbulanceDriver;
using UnityEngine;
using Xunit;

public class ShiftTests
{
    [Fact]
    public void AShiftPicksUpAndDeliversEveryPatientThenScoresIt()
    {
        var scene = Play.NewScene();
        scene.Run("go");
        int count = Play.Waiting(scene).Length;
        // Seed 1 gives three or four patients.
        Assert.InRange(count, 3, 4);
        while (Play.Waiting(scene).Any())
        {
            // Drives to the lowest-numbered waiting patient; the pickup may open a mini game,
            // which win closes.
            scene.Run("drive " + Play.Waiting(scene)[0]);
            if (Play.MiniGameOpen(scene))
                scene.Run("win");
            // While a patient rides, none are waiting and the hospital marker is shown; the rest
            // come back after the delivery.
            Assert.Empty(Play.Waiting(scene));
            Assert.True(scene.marker.activeSelf);
            scene.Run("drive hospital");
        }
        Assert.True(scene.windowEnd.activeSelf);
        Assert.Equal(count.ToString(), Play.Shown("Patients"));
        // Each delivery is worth 250, so 3 patients give 750, which also becomes the money
        // starting from cleared prefs.
        Assert.Equal((count * 250).ToString(), Play.Shown("Rewards"));
        Assert.Equal((count * 250).ToString(), Play.Shown("Total"));
        Assert.Equal(count * 250, CharParameters_Kostil.inst.Money);
        // The end window freezes time, and going to the garage restores it.
        Assert.Equal(0, Time.timeScale);

        scene.Run("garage");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(scene.player.transform.parent);
        Assert.True(scene.garage.activeSelf);
        Assert.False(scene.fireGame.activeSelf);
    }

    [Fact]
    public void OnlyASlowCarPicksUpAPatient()
    {
        var scene = Play.NewScene();
        scene.Run("go");
        var patient = scene.patients.transform.GetChild(Play.Waiting(scene)[0] - 1);
        var body = CarAmbulance.currentCarAmbulance.GetComponent<Rigidbody>();
        // At speed 30 along x the car is too fast to pick the patient up.
        body.velocity = new Vector3(30, 0, 0);
        Play.Park(scene, patient);
        Assert.True(patient.gameObject.activeSelf);

        // Opposite components don't cancel: the speed counts.
        body.velocity = new Vector3(15, 0, -15);
        Play.Park(scene, patient);
        Assert.True(patient.gameObject.activeSelf);
        // Speed √200 ≈ 14.1 picks the patient up where √450 ≈ 21.2 did not.
        body.velocity = new Vector3(10, 0, -10);
        Play.Park(scene, patient);
        Assert.False(patient.gameObject.activeSelf);
    }

    [Fact]
    public void TheTimerAddsTimeForPickupsAndDeliveriesAndWaitsForMiniGames()
    {
        var scene = Play.NewScene();
        scene.Run("go");
        Assert.Equal("04:00", Play.Shown("Timer"));
        // debugGame1 makes the pickup open the heart game, so the timer can be seen waiting for
        // it.
        scene.patients.GetComponent<MainGame>().debugGame1 = true;
        Play.Park(scene, scene.patients.transform.GetChild(Play.Waiting(scene)[0] - 1));
        // Five seconds with the game open leave the timer at 04:00.
        scene.Wait(5);
        Assert.Equal("04:00", Play.Shown("Timer"));
        scene.Run("win");
        scene.Wait(1);
        // 04:00 plus the time the pickup adds, less the one second waited, reads 04:29.
        Assert.Equal("04:29", Play.Shown("Timer"));
        Play.Park(scene, scene.marker.transform);
        scene.Wait(1);
        // The delivery adds time again: the timer goes from 04:29 to 04:48 across another waited
        // second.
        Assert.Equal("04:48", Play.Shown("Timer"));
    }

    [Fact]
    public void TheMiniGameEventsStopTheTimerEvenWhileTimeRuns()
    {
        var scene = Play.NewScene();
        scene.Run("go");
        // Raising the start event alone stops the timer, with no mini game open.
        NPCEventMaster.Instance.OnStartMiniGame2();
        scene.Wait(3);
        Assert.Equal("04:00", Play.Shown("Timer"));
        // The exit event resumes the count: one second takes 04:00 to 03:59.
        NPCEventMaster.Instance.OnExitMiniGame();
        scene.Wait(1);
        Assert.Equal("03:59", Play.Shown("Timer"));
    }

    [Fact]
    public void WhenTimeRunsOutMissedPatientsCostTheirShare()
    {
        var scene = Play.NewScene();
        scene.Run("go");
        // GameOver is called directly instead of waiting out the four minutes.
        scene.fireGame.GetComponentInChildren<GlobalGameTimer>().GameOver();
        scene.Wait(1);
        Assert.True(scene.windowEnd.activeSelf);
        Assert.Equal("0", Play.Shown("Patients"));
        Assert.Equal("0", Play.Shown("Total"));
        Assert.Equal(0, CharParameters_Kostil.inst.Money);

        // The next shift has only its own patients.
        scene.Run("garage");
        scene.Run("go");
        var waiting = Play.Waiting(scene);
        Play.Park(scene, scene.patients.transform.GetChild(waiting[0] - 1));
        if (Play.MiniGameOpen(scene))
            scene.Run("win");
        Play.Park(scene, scene.marker.transform);
        // Delivering the first patient leaves exactly the rest of this shift's list waiting, with
        // none carried over from the shift that ran out.
        Assert.Equal(waiting.Skip(1), Play.Waiting(scene));
    }

    [Fact]
    public void PauseHidesThePromptsAndBackRestoresOnlyThoseShown()
    {
        var scene = Play.NewScene();
        var garageCanvas = scene.garage.GetComponent<Canvas>();
        scene.Run("go");
        scene.Run("pause");
        Assert.Null(Play.Shown("Timer"));
        Assert.Null(Play.Shown("MessagePickUpPatientText"));
        Assert.True(scene.pauseMenu.activeSelf);
        // The garage canvas drops to sorting order -1 while paused and returns to 4 on back.
        Assert.Equal(-1, garageCanvas.sortingOrder);

        scene.Run("back");
        Assert.Equal("04:00", Play.Shown("Timer"));
        Assert.Equal("Pick up a patient!", Play.Shown("MessagePickUpPatientText"));
        // The hospital prompt was not up before pausing, so back leaves it hidden.
        Assert.Null(Play.Shown("MessageTakePatientToHospitalText"));
        Assert.False(scene.pauseMenu.activeSelf);
        Assert.Equal(4, garageCanvas.sortingOrder);
    }

    [Fact]
    public void APromptHidesItselfAfterItsTime()
    {
        var scene = Play.NewScene();
        scene.Run("go");
        // The prompt is still shown at 6.5 s and gone by 7 s.
        scene.Wait(6.5f);
        Assert.Equal("Pick up a patient!", Play.Shown("MessagePickUpPatientText"));
        scene.Wait(0.5f);
        Assert.Null(Play.Shown("MessagePickUpPatientText"));
    }
}
