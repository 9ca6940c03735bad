/*
 * Pulses a UI element's scale between minScale and maxScale at _speed per second of unscaled time,
 * so it keeps animating while the game is paused.
 */
using UnityEngine;

public class Scaler : MonoBehaviour
{
    private RectTransform rectTransform;

    
    [SerializeField] float _speed = 0.18f;
    [SerializeField] float maxScale = 1.05f;
    [SerializeField] float minScale = 1f;
    [SerializeField] TypeScaling typeScaling;
    private enum TypeScaling
    {
        Forward,
        Backward
    }
    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update ()
    {
       
	    // typeScaling holds the current direction and flips when the x scale reaches a bound.
	    switch(typeScaling)
        {
            case TypeScaling.Backward:
                // MoveTowards stops exactly on the target, so the bound test passes on the frame
                // it arrives. Example: going from 1.05 to 1 at 0.18 per second takes about 0.28
                // seconds.
                rectTransform.localScale = Vector3.MoveTowards(rectTransform.localScale, minScale * Vector3.one, Time.unscaledDeltaTime * _speed);
                if(rectTransform.localScale.x <= minScale)
                {
                    typeScaling = TypeScaling.Forward;
                }
                break;
            case TypeScaling.Forward:
                rectTransform.localScale = Vector3.MoveTowards(rectTransform.localScale, maxScale * Vector3.one, Time.unscaledDeltaTime * _speed);
                if(rectTransform.localScale.x >= maxScale)
                {
                    typeScaling = TypeScaling.Backward;
                }
                break;

        }
	}
}
