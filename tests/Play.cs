using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's world is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // The game's scene as the program builds it, from empty prefs.
    public static Scene NewScene(int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        Random.InitState(seed);
        return new Scene();
    }

    // The text of the active Text with that object name, or null.
    public static string Shown(string name)
    {
        var text = Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.name == name && t.enabled);
        return text ? text.text : null;
    }

    public static int[] Waiting(Scene scene)
    {
        return Enumerable.Range(1, 5).Where(n => scene.patients.transform.GetChild(n - 1).gameObject.activeSelf).ToArray();
    }

    // Puts the car on the target and lets a frame pass, as a slow drive would end.
    public static void Park(Scene scene, Transform target)
    {
        AmbulanceDriver.CarAmbulance.currentCarAmbulance.transform.position = target.position;
        scene.Wait(Scene.FrameLength);
    }

    public static bool MiniGameOpen(Scene scene)
    {
        return scene.miniGame1.activeSelf || scene.miniGame2.activeSelf;
    }
}
