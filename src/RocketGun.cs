/*
 * Ranged weapon that spends ammo and fires like RangedWeapon, but instead of dealing damage it
 * spawns an explosion at the ray hit and destroys it after 2 seconds.
 */
using UnityEngine;

public class RocketGun : RangedWeapon 
{
	public Transform explosion;
	public override void SingleAttack(float strength)
	{
        OnStaminaConsumingMethod();
        if (weaponAmmo == 0)
		{
			return;
		}
		weaponAmmo = Mathf.Max(0, weaponAmmo - bulletsConsumedPerShot);
		
		// audioSource, fire and fireSpot are used directly here, so all three must be assigned.
		audioSource.Stop();
		audioSource.Play();
		
		//Fire BEGIN
		fire.gameObject.SetActive (true);
		
		Invoke("FireOff", 0.1f);
		//Fire END

		RaycastHit hitInfo = new RaycastHit();
		
		Vector3 fireSpotPos = fireSpot.position;
		Debug.DrawRay(fireSpotPos, fireSpot.forward * 100f);

		if (Physics.Raycast(fireSpotPos, fireSpot.forward, out hitInfo, range))
		{
            Destroy(Instantiate(explosion, hitInfo.point, Quaternion.identity).gameObject, 2);
        }
	}
}
