/*
 * Counts a mini game down from _defaultMaxTime in whole seconds and shows it as mm:ss in a child
 * Text. Each enable resets the countdown. Update adds unscaled time, so the countdown keeps
 * running while timeScale is zero. Once a second it shows the current value and then subtracts
 * one. At zero it raises OnExitMiniGame itself, and it stops when that event fires or when Stop is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AmbulanceDriver.MiniGames
{
    /// <summary>
    /// Время в минигре
    /// </summary>
    public class Timer : MonoBehaviour
    {
        private float _timeCount;
        private const string maskTime = "{0:00}:{1:00}";
        private Text _msgText;
        private float _lastTime;
        private bool _active;

        [SerializeField] private float _time = 10f;
        [SerializeField] private float _defaultMaxTime = 10f;

        void OnEnable()
        {
            _timeCount = 0;
            _time = _defaultMaxTime;
            _msgText = GetComponentInChildren<Text>();
            _active = true;
            // Example: 75 seconds gives minutes 1 and seconds 15, shown as 01:15.
            var minutes = (int) (_time / 60);
            var seconds = (_time - minutes * 60);
            _msgText.text = string.Format(maskTime, minutes, seconds);
        }

        void Start()
        {
            NPCEventMaster.Instance.OnExitMiniGame += OnExitMiniGame;	
        }

        void OnDestroy()
        {
            if (NPCEventMaster.Instance)
            {
                NPCEventMaster.Instance.OnExitMiniGame -= OnExitMiniGame;		
            }
        }

        public void OnExitMiniGame()
        {
            _active = false;
        }
        
        public void Update()
        {
            if (!_active)
                return;
            _lastTime += Time.unscaledDeltaTime;

            if (_lastTime >= 1f)
            {
                // Resetting to zero drops any overshoot past one second instead of carrying it
                // over.
                _lastTime = 0;
                var minutes = (int) (_time / 60);
                var seconds = (_time - minutes * 60);
                // The value is shown before it is decremented, so with 10 seconds 00:10 stays up
                // through the first tick and the tenth tick ends the game.
                _msgText.text = string.Format(maskTime, minutes, seconds);
                _time--;
                _timeCount++;

                if (_time <= 0f)
                {
                    _msgText.text = string.Format(maskTime, 0, 0);
                    NPCEventMaster.Instance.OnExitMiniGame();
                    _active = false;
                }
            }
        }

        public void Stop()
        {
            _active = false;
        }
    }
}
