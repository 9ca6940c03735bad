/*
 * Melee weapon whose attack overrides are empty, so it deals no damage, raises no stamina event
 * and never sets shooting.
 */
using UnityEngine;
using System.Collections;

public class Fist : MeeleeWeapon 
{	
	public override void SingleAttack(float strength)
	{
	}
	
	public override void StartAttack(float strength)
	{
	}
	
	public override void StopAttack()
	{
	}

	public override IEnumerator Shooting(float strength)
	{
		yield break;
	}
}
