/*
 * Ranged weapon that uses RangedWeapon's hitscan attack unchanged.
 */
using UnityEngine;

public class Pistol : RangedWeapon {
}
