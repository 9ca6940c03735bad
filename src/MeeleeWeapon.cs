/*
 * Melee attack that casts a ray forward from one unit above the character root. If the ray hits a
 * rigidbody that has CharLife, the target takes damage scaled by strength and the body is knocked
 * forward and up.
 */
using UnityEngine;

public class MeeleeWeapon : Weapon 
{
	// Use this for initialization
	public override void Start () 
	{
		base.Start();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public override void SingleAttack(float strength)
	{
        OnStaminaConsumingMethod();

		Debug.DrawRay(transform.position, transform.root.forward);

        RaycastHit hitInfo = new RaycastHit();
		// Only hits within range that have a rigidbody count, and CharLife must sit on that
		// rigidbody itself.
		if (Physics.Raycast(transform.root.position + Vector3.up, transform.root.forward, out hitInfo, range) &&
			hitInfo.rigidbody != null)
		{
			CharLife charLife = hitInfo.rigidbody.GetComponent<CharLife>();
			
			if (charLife)
			{
                float tSpineShootAngle = 0.2f;

                if (hitInfo.transform.root.gameObject.CompareTag("Player"))
                {
                    // Hits on the player use spine angle 0 instead of 0.2.
                    tSpineShootAngle = 0f;
                }
                

				charLife.TakeDamage(damage * strength, gameObject, tSpineShootAngle);
				
				if (hitInfo.rigidbody)
                {
                    // Example: with strength 2 the push is 15000 along the normalized
                    // forward-plus-up direction.
                    hitInfo.rigidbody.AddForce((transform.forward + Vector3.up).normalized * 15000f * (strength/2));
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
}
