/*
 * Runs one round of the patient pickup on the children of this object. OnEnable picks a random set
 * of child characters and resets the shared results in WindowEndMainGame.GameData. When
 * NPCEventMaster reports an NPC heading to the car, the round either plays one of two mini-games
 * with time frozen, or skips straight to the exit path, as StepsEmpty decides. The exit path
 * counts the patient, hides the characters and shows the emergency marker. Reaching emergency
 * brings the remaining characters back, or, when none are left, scores the round and opens the end
 * window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AmbulanceDriver
{
    public class MainGame : MonoBehaviour
    {
        /// <summary>
        /// When set, every pickup opens mini-game 1, bypassing both StepsEmpty and the alternation
        /// rule.
        /// </summary>
        public bool debugGame1;

        [SerializeField]
        public GameObject miniGame1;
        [SerializeField]
        public GameObject miniGame2;

        [SerializeField]
        public Image _panelTimer;

        [SerializeField]
        public MessageOnScene messagePickUpPatient;

        [SerializeField]
        public MessageOnScene messageTakePatioenToHospital;

        [SerializeField]
        public WindowEndMainGame windowEndFireGame;

        /// <summary>
        /// Bounds for how many characters a round uses. Random.Range with ints excludes the
        /// maximum, so the defaults give 3 or 4.
        /// </summary>
        [SerializeField]
        int _minimumGameObjects = 3;
        [SerializeField]
        int _maximumGameObjects = 5;

        [SerializeField]
        Transform _markerEmergency;

        int _countGameObjects = 3;

		/// <summary>
		/// Characters still waiting in this round. The one carried to hospital is removed, so an
		/// empty list means the round is over.
		/// </summary>
		List<Transform> listCharacters = new List<Transform>();
		
		Transform _mainNpc;

        /// <summary>
        /// These are static, so the anti-repeat state carries across rounds and across instances of
        /// this class.
        /// </summary>
        static int _lastMiniGame;
        static int _countMiniGame = 0;

        /// <summary>
        /// Progress counter passed to StepsEmpty by ref. It is zeroed on each enable.
        /// </summary>
        static int _countEmptyMiniGame;
        [SerializeField]
        GameObject _pauseButton;

        /// <summary>
        /// These record which prompt was visible when pause was pressed, so OnBackFromPauseMenu can
        /// show it again.
        /// </summary>
        bool _showingMessage1;
        bool _showingMessage2;
        public bool pauseMode;

        // Use this for initialization
        public void OnEnable()
        {
            _countEmptyMiniGame = 0;

            _countGameObjects = Random.Range(_minimumGameObjects, _maximumGameObjects);

            int maxCounts = transform.childCount;

            // Deactivate every child first, so only the ones chosen below end up visible.
            for (int i = 0; i < maxCounts; i++)
                transform.GetChild(i).gameObject.SetActive(false);

            List<Transform> listForActivate = new List<Transform>();

            // Guard against an endless loop. If there are fewer children than the requested count,
            // unique picks can never fill the list, so the search stops after a million tries and
            // logs an error.
            int breakCounts = 1000000;

            while ((listForActivate.Count < _countGameObjects) && (breakCounts > 0))
            {
                breakCounts--;

                // Picks can repeat, so duplicates are skipped and drawing continues until the
                // count is reached.
                Transform newChildChar = transform.GetChild(Random.Range(0, maxCounts));
                if (listForActivate.Contains(newChildChar) == false)
                {
                    listForActivate.Add(newChildChar);
                }
            }

            if (breakCounts <= 0)
                Debug.LogError("breakCounts <= 0");

            listCharacters.Clear();
            foreach (Transform child in listForActivate)
            {
                child.gameObject.SetActive(true);
                listCharacters.Add(child);
            }

            // The results are static and shared with the end window, so they must be cleared at
            // the start of each round.
            WindowEndMainGame.GameData.rewards = 0;
            WindowEndMainGame.GameData.bonuses = 0;
            WindowEndMainGame.GameData.totalScorePoints = 0;
            WindowEndMainGame.GameData.pacients = 0;

			messagePickUpPatient.gameObject.SetActive (true);

            _panelTimer.enabled = true;
            _panelTimer.GetComponentInChildren<Text>().enabled = true;

            _pauseButton.gameObject.SetActive(true);
        }

        void Start()
        {
            // Handlers are added in Start and removed in OnDestroy; the Instance test there skips
            // removal when no manager is available.
            NPCEventMaster.Instance.OnNPCMovingToCar += OnNPCMovingToCar;
            NPCEventMaster.Instance.OnNPCMovingToEmergency += OnNPCMovingToEmergency;
            NPCEventMaster.Instance.OnExitMiniGame += OnExitMiniGame;
        }

        void OnDestroy()
        {
            if (NPCEventMaster.Instance)
            {
                NPCEventMaster.Instance.OnNPCMovingToCar -= OnNPCMovingToCar;
                NPCEventMaster.Instance.OnNPCMovingToEmergency -= OnNPCMovingToEmergency;
                NPCEventMaster.Instance.OnExitMiniGame -= OnExitMiniGame;
            }
        }

        /// <summary>
        /// Shared end of both mini-games and of a skipped one. It restores normal time, counts and
        /// drops the picked-up NPC, and shows the way to the emergency marker.
        /// </summary>
        void OnExitMiniGame()
        {
            miniGame1.gameObject.SetActive(false);
            miniGame2.gameObject.SetActive(false);

            Time.timeScale = 1;

            HideCharcters(_mainNpc);
            _markerEmergency.gameObject.SetActive(true);
            messageTakePatioenToHospital.gameObject.SetActive(true);
        }

        /// <summary>
        /// Remembers the NPC, then either lets StepsEmpty skip the mini-game or freezes time and
        /// picks game 1 or 2, never more than three of the same in a row.
        /// </summary>
        void OnNPCMovingToCar(Transform npc)
        {
            _mainNpc = npc;
            if (debugGame1)
            {
                Time.timeScale = 0;
                miniGame1.gameObject.SetActive(true);
                NPCEventMaster.Instance.OnStartMiniGame1();
                return;
            }

            if (StepsEmpty.IsEmptyStep(ref _countEmptyMiniGame))
            {
                // Invokes the same OnExitMiniGame this class subscribes to, so the patient is
                // processed as if a mini-game had just ended.
                NPCEventMaster.Instance.OnExitMiniGame();
            }
            else
            {
                // Time stops while a mini-game is open; OnExitMiniGame sets it back to 1.
                Time.timeScale = 0;

                // Random.Range(1, 100) yields 1 to 99, so 51 to 99 (49 values) choose game 1 and 1
                // to 50 choose game 2.
                int rndVal = Random.Range(1, 100);

                int minigame = rndVal > 50 ? 1 : 2;
                // анти спам
                if (minigame == _lastMiniGame)
                {
                    _countMiniGame++;
                }
                else
                {
                    _countMiniGame = 0;
                    _lastMiniGame = minigame;
                }

                if (_countMiniGame > 2)
                {
                    if (minigame == 1)
                        minigame = 2;
                    else
                        minigame = 1;

                    _lastMiniGame = minigame;
                    _countMiniGame = 0;
                }

                if (minigame == 1)
                {
                    miniGame1.gameObject.SetActive(true);
                    NPCEventMaster.Instance.OnStartMiniGame1();
                }

                else
                {
                    miniGame2.gameObject.SetActive(true);
                    NPCEventMaster.Instance.OnStartMiniGame2();
                }
            }
        }

        /// <summary>
        /// Called when the patient reaches emergency. It hides the marker and either starts the
        /// next pickup or ends the round.
        /// </summary>
        void OnNPCMovingToEmergency()
        {
            _markerEmergency.gameObject.SetActive(false);
            ShowCharacters();
        }

        /// <summary>
        /// Example: 4 characters, 3 patients and 100 bonus give rewards of 750 and a total of 850.
        /// The one missed patient costs 300, so 550 gold is added. The total is clamped at zero.
        /// </summary>
        public void OnFinishGame()
        {
            _pauseButton.gameObject.SetActive(false);

            _panelTimer.enabled = false;
            _panelTimer.GetComponentInChildren<Text>().enabled = false;

            WindowEndMainGame.GameData.rewards = WindowEndMainGame.GameData.pacients * 250;
            WindowEndMainGame.GameData.totalScorePoints = WindowEndMainGame.GameData.rewards + WindowEndMainGame.GameData.bonuses;

            int failedCharacters = _countGameObjects - WindowEndMainGame.GameData.pacients;
            if (failedCharacters > 0)
            {
                // скидка
                int sale = failedCharacters * 300;
                WindowEndMainGame.GameData.totalScorePoints -= sale;
                if (WindowEndMainGame.GameData.totalScorePoints < 0)
                    WindowEndMainGame.GameData.totalScorePoints = 0;
            }

            // The labels are filled here; ShowCharacters activates the window right after this
            // returns.
            windowEndFireGame.UpdateText();

            AchievementsManager.AddGold(WindowEndMainGame.GameData.totalScorePoints);
        }

        /// <summary>
        /// Pause leaves Time.timeScale alone. It hides the timer display and any visible prompt,
        /// noting which prompt so it can be restored.
        /// </summary>
        public void OnPauseClick()
        {
            pauseMode = true;
            _panelTimer.enabled = false;
    
            _panelTimer.GetComponentInChildren<Text>().enabled = false;

            if (messagePickUpPatient.gameObject.activeSelf)
            {
                _showingMessage1 = true;
                messagePickUpPatient.gameObject.SetActive(false);
            }
            

            if (messageTakePatioenToHospital.gameObject.activeSelf)
            {
                _showingMessage2 = true;
                messageTakePatioenToHospital.gameObject.SetActive(false);
            }
            
        }

        public void OnBackFromPauseMenu()
        {
            pauseMode = false;

            _panelTimer.enabled = true;
            _panelTimer.GetComponentInChildren<Text>().enabled = true;

            if (_showingMessage1)
            {
                _showingMessage1 = false;
                messagePickUpPatient.gameObject.SetActive(true);
            }
            if (_showingMessage2)
            {
                _showingMessage2 = false;
                messageTakePatioenToHospital.gameObject.SetActive(true);
            }
        }
		
		/// <summary>
		/// Counts one delivered patient, hides every waiting character and drops the carried one,
		/// so ShowCharacters will not bring it back.
		/// </summary>
		public void HideCharcters (Transform exceptPerson)
		{
			WindowEndMainGame.GameData.pacients++;
			foreach (Transform child in listCharacters)
				child.gameObject.SetActive(false);

			listCharacters.Remove(exceptPerson);
		}

		/// <summary>
		/// Brings back only the characters still in the list; with none left, it scores the round
		/// and shows the end window instead.
		/// </summary>
		public void ShowCharacters ()
		{
			if (listCharacters.Count <= 0) 
			{
                // Конец игры!
                // Заканчиваем работу со всеми NPC 
                // завершаем игру и делаем подсчет очков
                OnFinishGame();
                windowEndFireGame.gameObject.SetActive(true);
				return;
			}

			foreach (Transform child in listCharacters)
				child.gameObject.SetActive(true);

            _markerEmergency.gameObject.SetActive(false);
            messagePickUpPatient.gameObject.SetActive(true);
        }

        /// <summary>
        /// Fixed rhythm of skipped versus played mini-games. With steps {1, 2, 1}, the calls return
        /// true (skip), false, true, true, false, true, false, and then the pattern starts again.
        /// The step index lives here rather than in the caller's counter, so zeroing the counter
        /// alone only restarts counting within the current step.
        /// </summary>
        static class StepsEmpty
        {
            static int[] steps = new int[] { 1, 2, 1 };

            static int index = -1;

            public static bool IsEmptyStep(ref int countStep)
            {
                if (index == -1)
                {
                    countStep = 0;
                    index = 0;
                }
                countStep++;

                // Each step allows steps[index] skips. The next call returns false (play a game)
                // and advances to the next step, wrapping to the first.
                if (countStep <= steps[index])
                {
                    return true;
                }

                // Следующий шаг
                countStep = 0;
                index++;
                if (index >= steps.Length)
                {
                    MonoBehaviour.print(index + ", " + steps.Length);
                    index = 0;
                }

                return false;
            }

            /// <summary>
            /// Makes the next IsEmptyStep call start the pattern from its first step and zero the
            /// caller's counter.
            /// </summary>
            public static void Reset()
            {
                index = -1;
            }
        }

    }
}
