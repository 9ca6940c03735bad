/*
 * Clickable zone that passes its fixed point value to a Needle when tapped.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AmbulanceDriver.MiniGames.Venis
{
    public class BonusTap : MonoBehaviour
    {
        [SerializeField] private int _points;
        [SerializeField] private bool _isNoRectangular;

        [SerializeField] private Needle _needle;
        
        void Start()
        {
            if (_isNoRectangular)
            {
                // Clicks on nearly transparent pixels are ignored, so only the visible shape
                // counts as a hit; Unity needs the sprite texture to be readable for this.
                GetComponent<Image>().alphaHitTestMinimumThreshold = 0.01f;
            }
        }

        public void OnClick()
        {
            _needle.OnClickZones(_points);
        }
    }
}
