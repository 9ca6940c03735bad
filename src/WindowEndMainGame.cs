/*
 * End-of-round window that prints the static GameData results and freezes time while shown. The
 * time is stored in seconds and formatted as minutes and seconds; the patient count goes to the
 * label named _countFires. The garage button restores timeScale 1 and calls SitInCar with a null
 * car.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class WindowEndMainGame : MonoBehaviour
{
    const string maskTime = "{0:00}:{1:00}";

    [SerializeField]
    Text _countFires;
    [SerializeField]
    Text _timeForFires;
    [SerializeField]
    Text _rewards;
    [SerializeField]
    Text _bonuses;
    [SerializeField]
    Text _totalScorePoints;

    /// <summary>
    /// Вспомогательная и временная структура, в которой хранятся результаты игры
    /// </summary>
    public static class GameData
    {
        /// <summary>
        /// Static fields, so values persist between rounds until MainGame resets them.
        /// GlobalGameTimer writes the elapsed time.
        /// </summary>
        public static int pacients;
        public static float timeForFires;
        public static int rewards;
        public static int bonuses;
        public static int totalScorePoints;
    }

    void OnEnable()
    {
        _countFires.text = GameData.pacients.ToString();

        int minute = (int)(GameData.timeForFires / 60);
        // Example: 150 seconds gives minute 2 and second 30, shown as 02:30.
        float second = GameData.timeForFires - (minute * 60);
        _timeForFires.text = string.Format(maskTime, minute, second);

        _rewards.text = GameData.rewards.ToString();
        _bonuses.text = GameData.bonuses.ToString();
        _totalScorePoints.text = GameData.totalScorePoints.ToString();

        Time.timeScale = 0;
    }

    public void OnBtnClickGoGrage()
    {
        // Включаем время на сцене
        Time.timeScale = 1;
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        player.GetComponent<GTAThirdPersonCharacter>().SitInCar(null, true);
    }

    /// <summary>
    /// Same formatting as OnEnable, but without touching timeScale, for refreshing the labels
    /// directly.
    /// </summary>
    public void UpdateText()
    {
        _countFires.text = GameData.pacients.ToString();
        int minute = (int)(GameData.timeForFires / 60);
        float second = GameData.timeForFires - (minute * 60);
        _timeForFires.text = string.Format(maskTime, minute, second);
        _bonuses.text = GameData.bonuses.ToString();
        _rewards.text = GameData.rewards.ToString();
        _totalScorePoints.text = GameData.totalScorePoints.ToString();
    }




}
