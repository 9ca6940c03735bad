/*
 * Checks the two mini games that patient pickups open: how often they open, the heart game's taps,
 * score and timer, and the vein game's needle scoring. OpenHeartGame starts a shift, sets
 * debugGame1 and parks on the first waiting patient, which is expected to open the heart game. An
 * open game is expected to hold Time.timeScale at 0, and the win command to set it back to 1.
 */
using AmbulanceDriver;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
    static Scene OpenHeartGame()
    {
        var scene = Play.NewScene();
        scene.Run("go");
        scene.patients.GetComponent<MainGame>().debugGame1 = true;
        // Waiting is 1-based, so the child index is one less.
        Play.Park(scene, scene.patients.transform.GetChild(Play.Waiting(scene)[0] - 1));
        return scene;
    }

    [Fact]
    public void PickupsOpenAMiniGameThreeTimesInSeven()
    {
        var scene = Play.NewScene();
        scene.Run("go");
        int opened = 0, heart = 0, veins = 0;
        NPCEventMaster.Instance.OnStartMiniGame1 += () => heart++;
        NPCEventMaster.Instance.OnStartMiniGame2 += () => veins++;
        // With seed 1, seven pickups of the first patient are expected to open a game three times;
        // another seed may give another count.
        for (int i = 0; i < 7; i++)
        {
            NPCEventMaster.Instance.OnNPCMovingToCar(scene.patients.transform.GetChild(0));
            if (!Play.MiniGameOpen(scene))
                continue;
            opened++;
            Assert.Equal(0, Time.timeScale);
            // Each opening raises its own start event, which holds the shift's timer.
            Assert.Equal(scene.miniGame1.activeSelf ? 1 : 0, heart);
            Assert.Equal(scene.miniGame2.activeSelf ? 1 : 0, veins);
            // Both counters are reset after each opening so the next check sees only that
            // opening's event.
            heart = veins = 0;
            scene.Run("win");
        }
        Assert.Equal(3, opened);
    }

    [Fact]
    public void HeartTapsScoreOnlyInAZoneAndWinCloses()
    {
        var scene = OpenHeartGame();
        Assert.True(scene.miniGame1.activeSelf);
        // bonuses is static, so it is zeroed before this game's taps are counted.
        WindowEndMainGame.GameData.bonuses = 0;
        // Seven frames bring the marker to -75; the two taps made there give 8 points, which are
        // added to bonuses.
        scene.Wait(7 * Scene.FrameLength);
        Assert.Contains("Heart marker: -75", scene.Describe());
        scene.Run("tap");
        scene.Run("tap");
        Assert.Equal("8", Play.Shown("HeartPoints"));
        Assert.Equal(8, WindowEndMainGame.GameData.bonuses);

        scene.Run("win");
        Assert.False(scene.miniGame1.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(scene.marker.activeSelf);
    }

    [Fact]
    public void TheMiniGameTimerClosesTheGameAfterTenSeconds()
    {
        var scene = OpenHeartGame();
        scene.Wait(1);
        // Timer readings: 00:10 after 1 s, 00:02 after 9.5 s, and the game is closed by 10.5 s.
        Assert.Equal("00:10", Play.Shown("MiniGame1Timer"));
        scene.Wait(8.5f);
        Assert.Equal("00:02", Play.Shown("MiniGame1Timer"));
        scene.Wait(1);
        Assert.False(scene.miniGame1.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ANeedleOnAVeinScoresByRingElseByZoneAndClosesLater()
    {
        var scene = Play.NewScene();
        scene.Run("go");
        // The needle is stopped so it stays wherever each round places it.
        scene.needle.isMoving = false;
        // x along the first vein, from the ring's centre outwards; the last point is off the veins.
        var places = new[] { new Vector3(0, -60, 0), new Vector3(10, -60, 0), new Vector3(25, -60, 0), new Vector3(100, -60, 0), new Vector3(0, 0, 0) };
        var scores = new[] { "100", "50", "25", "10", "0" };
        for (int i = 0; i < places.Length; i++)
        {
            // Turning the game off and on starts a fresh round before each placement.
            scene.miniGame2.SetActive(false);
            scene.miniGame2.SetActive(true);
            scene.needle.transform.localPosition = places[i];
            // Hitting both zones ends the round and shows its score.
            scene.Run("zone 1");
            scene.Run("zone 2");
            Assert.Equal(scores[i], Play.Shown("VeinPoints"));
        }

        scene.needle.transform.localPosition = places[0];
        scene.Run("zone 1");
        // With only one zone hit, the game stays open through 2.4 s and closes by 2.5 s.
        scene.Wait(2.4f);
        Assert.True(scene.miniGame2.activeSelf);
        scene.Wait(0.1f);
        Assert.False(scene.miniGame2.activeSelf);
    }
}
