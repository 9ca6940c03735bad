/*
 * On each enable, picks one of four idle blend values at random for the Animator's "StateIdle"
 * parameter and points the arrow animation at this patient.
 */
using UnityEngine;

public class PacientAnimationController : MonoBehaviour {

    private Animator _animator;
    [SerializeField] private ArrowAnimation _arrowAnimation;

    private float[] arrayAnimationPosition = new float[]{0f, 0.1f, 0.4f, 0.6f};

    private void OnEnable()
    {
        _animator = GetComponent<Animator>();
        // The integer Range excludes its maximum, so state is 0 to 3.
        int state = Random.Range(0, arrayAnimationPosition.Length);
        _animator.SetFloat("StateIdle", arrayAnimationPosition[state]);
        _arrowAnimation.targetGoal = transform;
    }
}
