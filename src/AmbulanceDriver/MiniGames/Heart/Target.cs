/*
 * Moves a UI marker back and forth between the first and last entries of _points at _speed units
 * per second of unscaled time, so it keeps moving when Time.timeScale is 0. Each frame it records
 * whether the marker is within _checkDistance of any point. OnTap uses that flag to award 8 points
 * to both the shared bonus total and this round's score. OnEnable resets the score each time the
 * object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AmbulanceDriver.MiniGames.Heart
{
	public class Target : MonoBehaviour
	{
		#region FIELDS

		[SerializeField] private Text _textPoints;
		[SerializeField] private RectTransform[] _points;
		private RectTransform _rectTransform;
		/// <summary>
		/// Direction flag: true heads toward the last point, false toward the first; it starts
		/// false, so the marker first travels to _points[0].
		/// </summary>
		private bool _active;
		public bool isPointInRegons;
		[SerializeField] public float _speed = 400;
		[SerializeField] private float _checkDistance = 4F;
		public int score;

		#endregion


		private void Start ()
		{
			_rectTransform = GetComponent<RectTransform>();
		}

	    void OnEnable()
	    {
	        score = 0;
	        _textPoints.text = score.ToString();
	    }

		// Update is called once per frame
		void Update ()
		{
			if (_active)
			{
				// MoveTowards never overshoots, so the marker lands exactly on the end point and
				// the zero-distance check below can succeed; at _speed 400 and a 0.02 s frame it
				// moves at most 8 units.
				_rectTransform.localPosition = Vector2.MoveTowards(_rectTransform.localPosition, _points[_points.Length - 1].localPosition, Time.unscaledDeltaTime * _speed);
				if (Vector2.Distance(_rectTransform.localPosition, _points[_points.Length - 1].localPosition) <= 0)
				{
			        _active = !_active;
				}
			}
			else
			{
			    _rectTransform.localPosition = Vector2.MoveTowards(_rectTransform.localPosition, _points[0].localPosition, Time.unscaledDeltaTime * _speed);
			    if (Vector2.Distance(_rectTransform.localPosition, _points[0].localPosition) <= 0)
			    {
			        _active = !_active;
			    }
			}
			// The middle points are checked too, although the marker never stops at them; the
			// first one in range sets the flag and ends the frame.
			foreach (var point in _points)
			{
				if (Vector2.Distance(_rectTransform.localPosition, point.localPosition) <= _checkDistance)
				{
					isPointInRegons = true;
					return;
				}
			}
			isPointInRegons = false;
		}

	    public void OnTap()
	    {
	        // Taps outside a point's range neither score nor cost anything.
	        if (isPointInRegons)
	        {
	            WindowEndMainGame.GameData.bonuses += 8;
				score += 8;
				_textPoints.text = score.ToString();
	        }
	    }
	}
}
