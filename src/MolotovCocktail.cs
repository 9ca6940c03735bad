/*
 * Throwing weapon that uses ThrowingWeapon's launch and hide/show cycle unchanged.
 */
using UnityEngine;

public class MolotovCocktail : ThrowingWeapon {
}
