/*
 * On pause, pushes the garage canvas behind others with sorting order -1, and sets it back to 4 on
 * return.
 */
using UnityEngine;

public class PauseButtonClick : MonoBehaviour
{
    [SerializeField]
    Canvas _canvasGarage;

    public void OnButtonPauseClick()
    {
        _canvasGarage.sortingOrder = -1;
    }

    public void OnButtonBackClick()
    {
        _canvasGarage.sortingOrder = 4;
    }

}
