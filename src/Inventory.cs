/*
 * Keeps a list of the weapon IDs the owner holds and a bullet count for each weapon ID. It turns
 * those IDs into Weapon definitions through WeaponAsset. Every inventory receives noWeapon in
 * Awake, so the list is not empty afterwards. Subclasses can override the add, remove and take
 * methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour 
{
	protected List<Weapon.WeaponID> availableWeapons = new List<Weapon.WeaponID>();
	protected Dictionary<Weapon.WeaponID, int> availableBullets = new Dictionary<Weapon.WeaponID, int>();
	
	public Weapon NextWeapon(Weapon.WeaponID currentWeaponID)
	{
		// Weapons cycle in the order they were added. An ID that is not held gives index -1, which
		// selects the first weapon. Example: with three weapons and the current one at index 2,
		// (2+1)%3 selects index 0.
		int currentWeaponIndex = availableWeapons.FindIndex(x => x == currentWeaponID);
		Weapon.WeaponID weaponToGive = availableWeapons[(currentWeaponIndex + 1) % availableWeapons.Count];
		
		return WeaponAsset.Instance.GetWeapon(weaponToGive);
	}
	
	protected virtual void Awake()
	{
		AddWeapon(Weapon.WeaponID.noWeapon);
	}
	
	//Returns item count was taked
	public virtual int TakeBullets(Weapon.WeaponID weaponID, int amountNeeded)
	{
		// This only reports how many bullets can be taken, capped at the stored amount, and leaves
		// the count unchanged. Example: with 5 stored and 8 needed it returns 5.
		if (availableBullets.ContainsKey(weaponID))
		{
			return Mathf.Min(availableBullets[weaponID], amountNeeded);
		}
		return 0;
	}
	
	public virtual Weapon GiveWeapon(Weapon.WeaponID weaponID)
	{
		if (availableWeapons.Contains(weaponID))
		{
			return WeaponAsset.Instance.GetWeapon(weaponID);
		}
		// An ID that is not held falls back to the noWeapon definition.
		return WeaponAsset.Instance.GetWeapon(Weapon.WeaponID.noWeapon);
	}
	
	public bool HasWeapon(Weapon.WeaponID weaponID)
	{
		if (availableWeapons.Contains(weaponID))
		{
			return true;
		}
		return false;
	}
	
	public int BulletsCount(Weapon.WeaponID weaponID)
	{
		if (availableBullets.ContainsKey(weaponID))
		{
			return availableBullets[weaponID];
		}
		return 0;
	}
	
	public virtual void AddWeapon(Weapon.WeaponID weaponID)
	{
		if (availableWeapons.Contains(weaponID))
		{
			return;
		}
		
		availableWeapons.Add(weaponID);
	}
	
	public virtual void RemoveWeapon(Weapon.WeaponID weaponID)
	{
		if (!availableWeapons.Contains(weaponID))
		{
			return;
		}
		
		availableWeapons.Remove(weaponID);
	}
	
	public virtual void AddBullets(Weapon.WeaponID weaponID, int amount)
	{
		// A negative amount is ignored rather than treated as a removal.
		if (amount < 0)
		{
			return;
		}
		
		if (availableBullets.ContainsKey(weaponID))
		{
			availableBullets[weaponID] += amount;
		}
		else
		{
			availableBullets.Add(weaponID, amount);
		}
	}
	
	public virtual void RemoveBullets(Weapon.WeaponID weaponID, int amount)
	{
		if (amount < 0)
		{
			return;
		}
		
		if (availableBullets.ContainsKey(weaponID))
		{
			availableBullets[weaponID] -= amount;
			
			// Counts clamp at zero, so removing 10 from 3 leaves 0.
			if (availableBullets[weaponID] < 0)
			{
				availableBullets[weaponID] = 0;
			}
		}
	}
}
