/*
 * Polls this object's children every 0.2 seconds of scaled time and invokes onDeactiveAllGOs
 * whenever none of them is active. With no children at all, it fires on every check.
 */
using System;
using UnityEngine.Events;
using UnityEngine;

public class SenderDisable : MonoBehaviour
{
    [Serializable]
    public class EventDeactiveAllGOs : UnityEvent { }

    float _lastTime;

    public EventDeactiveAllGOs onDeactiveAllGOs;


    void Update()
    {
        _lastTime += Time.deltaTime;
        if (_lastTime >= 0.2f)
        {
            _lastTime = 0;
            if (CheckGOs())
                onDeactiveAllGOs.Invoke();
        }
    }

    bool CheckGOs()
    {
        int count = transform.childCount;

        for (int i = 0; i < count; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
                return false;
        }

        return true;
    }

}
