/*
 * Drives the needle in a vein-puncture mini-game: while active it wanders toward random targets
 * inside field's rectangle, and OnClickZones scores its current position. A hit needs the needle
 * to lie within _distanceTarget of a segment between consecutive child transforms of some vein. On
 * a hit the bonus is chosen from the distance to _circle100's centre and added to the shared bonus
 * total and the score, and the timer stops. After 2.5 seconds of unscaled time, Update calls
 * NPCEventMaster to leave the mini-game. OnEnable resets the round state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace AmbulanceDriver.MiniGames.Venis
{
	public class Needle : MonoBehaviour
	{
		#region Serializable AND Public FIELDS

		[SerializeField] private Timer _timer;
        [SerializeField] private Text _textPoints;
		public bool isMoving = false;
		[SerializeField] private Vector2 _anchors;
		[SerializeField] private Transform[] _venis;
		[SerializeField] private RectTransform field;
        private float lastTime;

		#endregion

		#region Serializable PRIVATE FIELDS

		[SerializeField] private float _speed = 1;
		[SerializeField] private float _minimalDistance = 1;
		[SerializeField] private RectTransform _circle100;
		[SerializeField] private RectTransform _circle50;
		[SerializeField] private RectTransform _circle25;

		#endregion

		#region SYSTEM fields

		private bool _active = true;
		private bool _isMakePosition;
		private Vector3 _newLocalPosition = Vector3.zero;
		[SerializeField] private float _distanceTarget = 2.5f;

		public float distanceToCenter;
		public float radiuse100;
		public float radiuse50;
		public float radiuse25;
		#endregion

		private bool isWaitFinishGame = false;
		public int score;
		
		/// <summary>
		/// Each vein is a polyline through its children in order, tested in world positions; a vein
		/// with fewer than two children has no segments and cannot be hit.
		/// </summary>
		private bool CheckNeedleInVein(Vector3 cursorPosition)
		{
			int iVeins = _venis.Length;
			for (int iVein = 0; iVein < iVeins; iVein++)
			{
				Transform currentVein = _venis[iVein];
				int pointVeins = currentVein.childCount;
				for (var i = 0; i < pointVeins - 1; i++)
				{
					var firstPointOfVein = currentVein.GetChild(i);
					var secondPointOfVein = currentVein.GetChild(i + 1);

					Vector3 vectorOfVein = secondPointOfVein.position - firstPointOfVein.position;
					Vector3 vectorOfFirstVerticesAndCursor = cursorPosition - firstPointOfVein.position;
					Vector3 vectorOfSecondVerticesAndCursor = cursorPosition - secondPointOfVein.position;

					// The perpendicular offset from the vein's line is the gap between this
					// projection and the vector from the first point; a cursor 1 unit beside the
					// line passes when _distanceTarget is 2.5.
					Vector3 projectOfFirstVector = Vector3.Project(vectorOfFirstVerticesAndCursor, vectorOfVein.normalized);

					if (Vector3.Distance(projectOfFirstVector, vectorOfFirstVerticesAndCursor) > _distanceTarget) continue;

					// Together the two angle tests keep the cursor between the endpoints: over 90
					// degrees at the first point means before the segment, and over 90 at the
					// second means past it.
					if (Vector3.Angle(vectorOfFirstVerticesAndCursor, vectorOfVein) > 90)
						continue;

					if (Vector3.Angle(vectorOfSecondVerticesAndCursor, -vectorOfVein) > 90)
						continue;

					return true;
				}
			}

			return false;
		}

		void OnEnable()
		{
			isWaitFinishGame = false;
			_active = true;
			score = 0;
			_textPoints.text = score.ToString();
		}

		// Update is called once per frame
		void Update ()
		{
            if (isWaitFinishGame)
            {
                lastTime += Time.unscaledDeltaTime;
                if (lastTime >= 2.5f)
                {
                    lastTime = 0;
					// isWaitFinishGame stays set here, so the exit call repeats every 2.5 s for as
					// long as the object stays enabled.
					NPCEventMaster.Instance.OnExitMiniGame();
                }
                return;
            }
            if (!_active) return;
            if (!_isMakePosition)
			{
			    // Random targets are centred on the origin within field's size and retried until
			    // at least a quarter of the field width away, so a 400-wide field forces moves of
			    // 100 or more.
			    while (true)
			    {
			        _anchors = field.sizeDelta;
			        var dx = Random.Range(-_anchors.x/2, _anchors.x/2);
			        var dy = Random.Range(-_anchors.y/2, _anchors.y/2);
			        _newLocalPosition = new Vector3(dx, dy,0);

			        if (Vector3.Distance(transform.localPosition, _newLocalPosition) >= _anchors.x/4) break;
			    }
			    _isMakePosition = true;
			}
			// With isMoving false the needle stays put and keeps its chosen target.
			if(isMoving) transform.localPosition = Vector3.MoveTowards(transform.localPosition, _newLocalPosition, Time.unscaledDeltaTime*_speed);
			// Once close enough, the next frame picks a fresh target.
			if(Vector3.Distance(transform.localPosition, _newLocalPosition) < _minimalDistance ) _isMakePosition = false;
		}

		/// <summary>
		/// The circles are tested in the order 100, 50, 25, all measured from _circle100's centre,
		/// and the first radius containing the needle wins; the passed bonus survives only outside
		/// all three.
		/// </summary>
		public void OnClickZones(int bonus)
		{
		    if (isWaitFinishGame) return;
			if (CheckNeedleInVein(transform.position))
			{
				distanceToCenter = Vector2.Distance(_circle100.position, transform.position);
				radiuse100 = _circle100.rect.width/2;
				radiuse50 = _circle50.rect.width/2;
				radiuse25 = _circle25.rect.width/2;

				if (distanceToCenter <= radiuse100)
				{
					bonus = 100;
				} else if (distanceToCenter <= radiuse50)
				{
					bonus = 50;
				} else if (distanceToCenter <= radiuse25)
				{
					bonus = 25;
				}
				print("Have bonus: " + bonus);
				WindowEndMainGame.GameData.bonuses += bonus;
				score += bonus;
				_textPoints.text = score.ToString();
			    // After a hit, further clicks are ignored and Update only counts down to the exit.
			    isWaitFinishGame = true;
			    lastTime = 0;
				_timer.Stop();
			}
		}
	}
}
