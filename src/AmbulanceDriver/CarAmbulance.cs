/*
 * Detects, through trigger contact, when the ambulance picks up a patient or delivers one, and
 * raises the matching NPCEventMaster events. The static currentCarAmbulance points at the most
 * recent instance to run Awake. A pickup disables the component, which stops OnTriggerStay until
 * OnExitMiniGame enables it again. A delivery needs a patient aboard and a trigger whose name
 * contains the emergency marker.
 */
using System;
using UnityEngine;

namespace AmbulanceDriver
{
	public class CarAmbulance : MonoBehaviour
	{
		public static CarAmbulance currentCarAmbulance;

		private bool _hasPacient;
		private Rigidbody _rigidbody;
		public float vectorSumVelocity;

		public void Awake()
		{
			currentCarAmbulance = this;
			_rigidbody = GetComponent<Rigidbody>();
		}
		void OnTriggerStay(Collider other)
		{
			if (!enabled)
			{
				return;
			}
			var sumVelocity = _rigidbody.velocity;
			 // The car's speed: (15, 0, -15) is about 21.2 and too fast.
			 vectorSumVelocity = sumVelocity.magnitude;
			// Magnitude is never negative, so only the upper bound counts: at 20 or below the car
			// is slow enough to act.
			if (vectorSumVelocity >= -20 && vectorSumVelocity <= 20)
			{
				if (_hasPacient && other.gameObject.name.Contains("3dMarker_EMERGENCY"))
				{
					_hasPacient = false;
					NPCEventMaster.Instance.OnNPCMovingToEmergency.Invoke();
				}
				else if (other.transform.parent && other.transform.parent.gameObject.name.Contains("TargetHuman"))
				{
					_hasPacient = true;
					enabled = false;
					NPCEventMaster.Instance.OnNPCMovingToCar.Invoke(other.transform.parent);
				}
			}
			
		}
		void Start()
		{
			NPCEventMaster.Instance.OnExitMiniGame += OnExitMiniGame;
		}

		void OnDestroy()
		{
			if (NPCEventMaster.Instance)
			{
				NPCEventMaster.Instance.OnExitMiniGame -= OnExitMiniGame;	
			}
			
		}

		void OnExitMiniGame()
		{
			enabled = true;
		}
	}
}
