/*
 * Countdown for a round. It shows minutes and seconds in a child Text and fires onEndTimer when it
 * runs out. Each enable resets the countdown to _defaultMaxTime and starts a coroutine that ticks
 * once per second, writing the elapsed seconds to WindowEndMainGame.GameData.timeForFires.
 * NPCEventMaster events add time (30 seconds when an NPC heads to the car, 20 on the way to
 * emergency) and hold the count while either mini-game runs.
 */
using System;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

public class GlobalGameTimer : MonoBehaviour
{
    [Serializable]
    public class UnityEventEndTimer : UnityEvent { }
    const string maskTime = "{0:00}:{1:00}";

    /// <summary>
    /// Overwritten from _defaultMaxTime in OnEnable, so a round never starts from this initial 240.
    /// </summary>
    [SerializeField]
    float _time = 240;
    
    [SerializeField]
    float _defaultMaxTime;
    float _timeCount = 0;


    bool _timerActive = true;

    public UnityEventEndTimer onEndTimer;


    void OnEnable()
    {
        _timerActive = true;
        _timeCount = 0;
        _time = _defaultMaxTime;
        StartCoroutine(WorkTimer());
    }

    IEnumerator WorkTimer()
    {
        Text msgText = GetComponentInChildren<Text>();

        // WaitForSeconds follows scaled time, so with timeScale 0 during a mini-game the tick
        // stalls, in addition to being held by _timerActive.
        while (_time > 0)
        {
            while (!_timerActive)
                yield return new WaitForSeconds(1);

            // Example: 125 seconds gives 2 minutes and 5 seconds, shown as 02:05.
            int Minutes = (int)(_time / 60);
            float Seconds = _time - Minutes * 60;

            msgText.text = String.Format(maskTime, Minutes, Seconds);

            yield return new WaitForSeconds(1);
            _time--;
            _timeCount++;
            WindowEndMainGame.GameData.timeForFires = _timeCount;
        }

        msgText.text = String.Format(maskTime, 0, 0);
        WindowEndMainGame.GameData.timeForFires = _timeCount;
        onEndTimer.Invoke();
    }

    /// <summary>
    /// Setting 1 lets the current wait finish; the decrement then reaches 0 and the loop exits, so
    /// the end event fires within about a second.
    /// </summary>
    public void GameOver()
    {
        _time = 1;
    }

    void Start()
    {
        NPCEventMaster.Instance.OnNPCMovingToCar += OnNPCMovingToCar;
        NPCEventMaster.Instance.OnNPCMovingToEmergency += OnNPCMovingToEmergency;
        NPCEventMaster.Instance.OnExitMiniGame += OnExitMiniGame;
        NPCEventMaster.Instance.OnStartMiniGame1 += OnStartMiniGame1;
        NPCEventMaster.Instance.OnStartMiniGame2 += OnStartMiniGame2;
    }
	
	void OnDestroy ()
    {
        if (NPCEventMaster.Instance)
        {
            NPCEventMaster.Instance.OnNPCMovingToCar -= OnNPCMovingToCar;
            NPCEventMaster.Instance.OnNPCMovingToEmergency -= OnNPCMovingToEmergency;
            NPCEventMaster.Instance.OnExitMiniGame -= OnExitMiniGame;
            NPCEventMaster.Instance.OnStartMiniGame1 -= OnStartMiniGame1;
            NPCEventMaster.Instance.OnStartMiniGame2 -= OnStartMiniGame2;
        }
    }

    void OnNPCMovingToCar(Transform npc)
    {
        _time += 30;
    }

    void OnNPCMovingToEmergency()
    {
         _time += 20;
    }

    void OnExitMiniGame()
    {
        _timerActive = true;
    }

    void OnStartMiniGame1()
    {
        _timerActive = false;
    }

    void OnStartMiniGame2()
    {
        _timerActive = false;
    }

}
