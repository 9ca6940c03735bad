/*
 * Base weapon holding ammo, timing and damage settings. It offers two ways to fire repeatedly
 * while shooting is true: ManualUpdate, which the owner calls each frame and which is limited by
 * shootingFrequency against Time.time, and the Shooting coroutine. Both raise OnReloading instead
 * of firing when the magazine is empty and shots consume ammo; subscribers carry out the reload.
 * SingleAttack raises OnStaminaConsuming, and subclasses add the real attack.
 */
using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour 
{
	public enum WeaponID
	{
		noWeapon            = 0,
		knife               = 1,
		pistol              = 2,
		automatic           = 3,
		shotgun             = 4,
		rocketgun           = 5,
		molotov             = 6,
		baseBallRed         = 7,
		baseBallWood        = 8,
		baseBallMetalic     = 9,
		fireBall1           = 10,
		fireBall2           = 11,
		fireBall3           = 12,
		fireBall4           = 13,
		fireBall5           = 14
	};
	
	public bool shooting = false;
	public bool reloading = false;
	public bool rotateSpine = false;

	public WeaponID weaponID;

	/// <summary>
	/// weaponAmmo starts at zero, so unless it is set first, the first shot requests a reload
	/// whenever bulletsConsumedPerShot is nonzero.
	/// </summary>
	protected int weaponAmmo;
	
	public int maxWeaponAmmo;

	public float reloadingTime;
	public float shootingFrequency = 2f;
	public float range;
	public float damage;
	public float staminaConsuming;
	/// <summary>
    /// Количество потребляемых патронов за один выстрел
    /// </summary>
	public int bulletsConsumedPerShot = 1;
	/// <summary>
    /// Количество патронов за раз из обоймы выпускаемых за один выстрел
    /// Пример: дробовик, который выпускает сразу несколько патронов за один выстрел
    /// </summary>
	public int bulletsFiredPerShot = 1;

	protected IEnumerator shootingCoroutine;
	
	public int WeaponAmmo
	{
		get
		{
			return weaponAmmo;
		}
		set
		{
			weaponAmmo = value;
		}
	}
	
	public event System.Action OnReloading;
	public event System.Action OnStaminaConsuming;
	

    /// <summary>
    /// nextTimeShoot starts at zero, so the first shot in ManualUpdate fires at once.
    /// </summary>
    float nextTimeShoot;
    float attackStrength;

	// Use this for initialization
	public virtual void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void ManualUpdate(float timeDelta)
	{
		if (shooting)
		{
			// A weapon with bulletsConsumedPerShot of 0 keeps firing and never reloads.
			if (weaponAmmo == 0 && bulletsConsumedPerShot != 0)
			{
				// While reloading is true, ManualUpdate waits instead of requesting another
				// reload.
				if(!reloading) {
                    OnReloadMethod();
                }
			}
			else
			{
                if (Time.time > nextTimeShoot) {

                    // Example: with shootingFrequency 2 and a shot at time 5.0, the next shot
                    // waits until after 7.0.
                    nextTimeShoot = Time.time + shootingFrequency;

                    SingleAttack(attackStrength);
                }
			}
		}
	}
	
	public virtual void StartAttack(float strength)
	{
        // Strength is stored here because ManualUpdate has no strength parameter of its own.
        attackStrength = strength;
		shooting = true;
	}
	
	public virtual void StopAttack()
	{
		shooting = false;
	}
	
	public virtual void SingleAttack(float strength)
	{
        OnStaminaConsumingMethod();
	}
	
	public virtual IEnumerator Shooting(float strength)
	{
		while (shooting)
		{
			if (weaponAmmo == 0 && bulletsConsumedPerShot != 0)
			{
				if (reloading)
				{
					// If a reload is already running, the coroutine ends and must be started again
					// to keep firing.
					yield break;
				}
                else
                {
                    OnReloadMethod();
                    yield return new WaitForSeconds(reloadingTime);
                }
				
			}
			else
			{
				SingleAttack(strength);
			}
			
			yield return new WaitForSeconds(shootingFrequency);
		}
	}
	
	protected virtual void OnReloadMethod()
	{
		if (OnReloading != null)
		{
			OnReloading();
		}
	}
	
	protected virtual void OnStaminaConsumingMethod()
	{
		if (OnStaminaConsuming != null)
		{
			OnStaminaConsuming();
		}
	}

}
