/*
 * Each time it is enabled, it hides all children and shows one picked at random; disabling hides
 * that child again.
 */
using System;
using UnityEngine;

public class ChildRandomActiveOne : MonoBehaviour
{
    private Transform _activeChild;

    void OnEnable()
    {
        var count = transform.childCount;
        for (int i = 0; i < count; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        // The integer Range excludes its maximum, so any index from 0 to count-1 can be picked; at
        // least one child is required.
        _activeChild = transform.GetChild(UnityEngine.Random.Range(0, count));
        _activeChild.gameObject.SetActive(true);
    }
    
    void OnDisable()
    {
        _activeChild.gameObject.SetActive(false);
    }
}
