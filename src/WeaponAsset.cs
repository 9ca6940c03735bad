using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Описание функционала дансого класса:
/// Данный класс хранит в памяти все параметры, которые были настроены для всех видов оружий (пистолет, дробовик, автомат и т.д.)
/// </summary>
public class WeaponAsset : ScriptableObject 
{
	private const string WeaponAssetPath = "Resources";
	private const string WeaponAssetName = "WeaponAsset";
	private const string WeaponAssetExtension = ".asset";

	private static WeaponAsset instance;

	public List<Weapon> weapons = new List<Weapon>();
	
	public static WeaponAsset Instance
	{
		get
		{
			if (instance == null)
			{
				// Loaded by name from a Resources folder. If none is found, an empty in-memory
				// instance is created, so GetWeapon returns null for every ID.
				instance = Resources.Load<WeaponAsset> (WeaponAssetName);
				
				if(instance == null)
				{
					instance = CreateInstance<WeaponAsset> ();
				}
			}
			
			return instance;
		}
	}
	
	public Weapon GetWeapon(Weapon.WeaponID weaponID)
	{
		// Returns the first weapon with a matching ID, or null.
		return weapons.Find(x => x.weaponID == weaponID);
	}
}
