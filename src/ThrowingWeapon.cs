/*
 * Weapon that throws a rigidbody projectile. Each shot spends ammo, plays a sound and spawns
 * itemPrefab 0.3 units ahead of the character root. The Shooting coroutine waits
 * throwingTimeOffset before releasing, hides the held mesh for shootingFrequency seconds and then
 * shows it again. StopAttack also shows the mesh.
 */
using UnityEngine;
using System.Collections;

public class ThrowingWeapon : Weapon 
{
	//Variables that you have to set. BEGIN
	public GameObject itemPrefab;
	public GameObject itemMesh;
	
	/// <summary>
    /// Время в секундах для имитации броска после начала анимации броска
    /// </summary>
	public float throwingTimeOffset;
	
	/// <summary>
	/// The components are in the root's frame: x runs along forward, y along up and z along right.
	/// </summary>
	public Vector3 missileDirection;
	public float missileVelocityMagnitude;
	//Variables that you have to set. END

	private AudioSource audioSource;
	
	// Use this for initialization
	public override void Start () 
	{
		base.Start();
		audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public override void SingleAttack(float strength)
	{
        OnStaminaConsumingMethod();
        if (weaponAmmo == 0)
		{
			return;
		}
        weaponAmmo = Mathf.Max(0, weaponAmmo - bulletsConsumedPerShot);
		
        audioSource.Stop();
        audioSource.Play();
		
		Vector3 launcherPosition = transform.position;
		
		GameObject instantiatedItemPrefab = Instantiate(itemPrefab, 
			launcherPosition + transform.root.forward * 0.3f, 
			Quaternion.identity);
		
		// Example: direction (1,1,0) with magnitude 10 launches the projectile at 10 forward plus
		// 10 up.
		instantiatedItemPrefab.GetComponent<Rigidbody>().velocity = (missileDirection.x * transform.root.forward +
			missileDirection.y * transform.root.up +
			missileDirection.z * transform.root.right) * missileVelocityMagnitude;
	}
	
	public override void StartAttack(float strength)
	{
		base.StartAttack(strength);
	}
	
	public override void StopAttack()
	{
		base.StopAttack();

		ShowWeapon();
	}

	public override IEnumerator Shooting(float strength)
	{
		while (shooting)
		{
			// With no ammo it requests a reload without waiting for it, then still runs the hide
			// and show cycle.
			if (weaponAmmo == 0 && bulletsConsumedPerShot != 0)
			{
				OnReloadMethod();
			}
			else
			{
				yield return new WaitForSeconds(throwingTimeOffset);
				SingleAttack(strength);
			}

			HideWeapon();

			yield return new WaitForSeconds(shootingFrequency);

			ShowWeapon();
		}
	}

	protected void HideWeapon()
	{
		itemMesh.SetActive (false);
	}

	protected void ShowWeapon()
	{
		itemMesh.SetActive (true);
	}
}
