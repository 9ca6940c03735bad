using UnityEngine;

/// <summary>
/// The arrow over a patient. It stays _height above targetGoal.
/// </summary>
public class ArrowAnimation : MonoBehaviour
{
    public Transform targetGoal;

    [SerializeField]
    float _height = 3;

    void Update()
    {
        if (targetGoal)
            transform.position = targetGoal.position + Vector3.up * _height;
    }
}
