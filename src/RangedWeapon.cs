/*
 * Hitscan weapon. Each shot spends ammo, restarts its sound at MSound.volume, shows the muzzle
 * fire for 0.1 seconds and casts a ray along fireSpot's forward up to range. If the hit
 * rigidbody's root has CharLife, that character takes damage and blood is spawned. Otherwise, if a
 * DestroyableObject is found in the parents, it takes damage. Any hit rigidbody is pushed. When no
 * blood was spawned, sparks appear at the hit point. FireOff is called by name through Invoke, so
 * renaming it stops the flash from turning off.
 */
using UnityEngine;

public class RangedWeapon : Weapon 
{
	public Transform fire;
	public Transform sparks;
	public Transform blood;

	public Transform fireSpot;
	
	protected AudioSource audioSource;	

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

	public Vector3 InverseTransformPointByFireSpot(Vector3 point)
	{
		// Without a fire spot the result is the zero vector, not the input point.
		Vector3 position = Vector3.zero;

		if (fireSpot != null)
		{
			position = fireSpot.InverseTransformPoint(point);
		}

		return position;
	}
	
	public override void SingleAttack(float strength)
	{
        OnStaminaConsumingMethod();
        // Stamina is consumed even when the magazine is empty and no shot follows.
        if (weaponAmmo == 0)
		{
			return;
		}
		// Clamped so the count cannot go negative. Example: with 1 round left and 2 per shot, the
		// magazine ends at 0.
		weaponAmmo = Mathf.Max(0, weaponAmmo - bulletsConsumedPerShot);
		
		if (audioSource)
        {
            audioSource.volume = MSound.volume;
			// Stop then Play restarts the clip, so each rapid shot sounds from its beginning.
			audioSource.Stop();
			audioSource.Play();
            
		}
		
		//Fire BEGIN
		if (fire)
		{
			fire.gameObject.SetActive(true);
			
			Invoke("FireOff", 0.1f);
		}
		//Fire END

        
        
        Transform instantiatedSparks = null;

        if (fireSpot)
        {
            RaycastHit hitInfo = new RaycastHit();

            Vector3 fireSpotPos = fireSpot.position;
            Debug.DrawRay(fireSpotPos, fireSpot.forward * 100f);
            if (Physics.Raycast(fireSpotPos, fireSpot.forward, out hitInfo, range))
            {
				if (hitInfo.rigidbody != null)
				{
                    // CharLife is looked up on the rigidbody's root, so hitting any limb damages
                    // the whole character.
                    if (hitInfo.rigidbody.transform.root.GetComponent<CharLife>())
                    {
                        hitInfo.rigidbody.transform.root.GetComponent<CharLife>().TakeDamage(damage, gameObject);
                        //Instantiate and destroy BEGIN
                        instantiatedSparks = Instantiate(blood, hitInfo.point, Quaternion.identity);
                        Destroy(instantiatedSparks.gameObject, 0.5f);
                        //Instantiate and destroy END
                    }
                    else if (hitInfo.rigidbody.GetComponentInParent<DestroyableObject>())
                    {
                        hitInfo.rigidbody.GetComponentInParent<DestroyableObject>().TakeDamage(damage, gameObject);
                    }
                    

                    if (hitInfo.rigidbody)
                    {
                        hitInfo.rigidbody.AddForce(fireSpot.forward.normalized * 10000f);

                    }
                }
				

				if (instantiatedSparks == null)
				{
					//Instantiate and destroy BEGIN
					instantiatedSparks = Instantiate(sparks, hitInfo.point, Quaternion.identity);
					// Sparks mark hits where no blood was spawned; blood lasts 0.5 seconds and
					// sparks 0.3 seconds.
					Destroy(instantiatedSparks.gameObject, 0.3f);
					//Instantiate and destroy END
				}
            }
        }
	}
	
	public override void StartAttack(float strength)
	{
		base.StartAttack(strength);
	}
	
	public override void StopAttack()
	{
		base.StopAttack();
	}
	
	protected void FireOff()
	{
		if (fire)
		{
			fire.gameObject.SetActive(false);
		}
	}
}
