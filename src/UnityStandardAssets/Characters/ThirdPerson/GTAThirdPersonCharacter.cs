using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// The player's character. In a car it is the car's child, so it goes where the car goes.
    /// </summary>
    public class GTAThirdPersonCharacter : MonoBehaviour
    {
        /// <summary>
        /// Seats the player in the car at once; with null, gets the player out where it is.
        /// </summary>
        public void SitInCar(Transform car, bool immediately)
        {
            transform.SetParent(car);
            if (car)
                transform.localPosition = Vector3.zero;
        }
    }
}
