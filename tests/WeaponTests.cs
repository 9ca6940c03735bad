/*
 * Exercises the weapons the scene's player holds: firing rate, clip and reload, inventory bullets,
 * weapon order, and what each weapon does to the target character and the world. Holding repeats
 * the weapon command until the wanted id is in hand; attack then fires at scene.character, whose
 * CharLife health and Rigidbody velocity show the hits. Effects are found by name through
 * GameObject.Find and are expected to vanish after set times.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    static Scene Holding(Weapon.WeaponID id)
    {
        var scene = Play.NewScene();
        // Loops until the id comes round; an id that the cycle never reaches would keep the loop
        // running.
        while (scene.weapon.weaponID != id)
            scene.Run("weapon");
        return scene;
    }

    static float Health(Scene scene)
    {
        return scene.character.GetComponent<CharLife>().health;
    }

    [Fact]
    public void AWeaponFiresOncePerFrequencyAndAsksForAReloadWhenEmpty()
    {
        var scene = Holding(Weapon.WeaponID.pistol);
        int reloads = 0;
        scene.weapon.OnReloading += () => reloads++;
        // The first attack is expected to ask for one reload, leaving 8 in the clip and 12 in the
        // inventory.
        scene.Run("attack");
        Assert.Equal(1, reloads);
        Assert.Equal(8, scene.weapon.WeaponAmmo);
        Assert.Equal(12, scene.inventory.BulletsCount(Weapon.WeaponID.pistol));

        // Of two back-to-back attacks, one fires (8 to 7); after 0.5 s another one does (7 to 6).
        scene.Run("attack");
        scene.Run("attack");
        Assert.Equal(7, scene.weapon.WeaponAmmo);
        scene.Wait(0.5f);
        scene.Run("attack");
        Assert.Equal(6, scene.weapon.WeaponAmmo);

        // A weapon put away gives its clip back.
        for (int i = 0; i < 6; i++)
            scene.Run("weapon");
        // The 6 left in the clip go back to the inventory: 12 + 6 = 18.
        Assert.Equal(18, scene.inventory.BulletsCount(Weapon.WeaponID.pistol));
    }

    [Fact]
    public void TheShootingLoopWaitsItsFrequencyAndAsksForAReload()
    {
        var scene = Holding(Weapon.WeaponID.shotgun);
        var gun = scene.weapon;
        gun.WeaponAmmo = 2;
        int reloads = 0;
        gun.OnReloading += () => reloads++;
        // StartAttack and the Shooting coroutine are started by hand; the first shot fires at
        // once, taking the clip from 2 to 1.
        gun.StartAttack(1);
        gun.StartCoroutine(gun.Shooting(1));
        Assert.Equal(1, gun.WeaponAmmo);
        scene.Wait(0.4f);
        Assert.Equal(1, gun.WeaponAmmo);
        // The second shot comes after more than 0.4 s and by 0.6 s.
        scene.Wait(0.2f);
        Assert.Equal(0, gun.WeaponAmmo);
        scene.Wait(0.5f);
        // The empty clip then raises OnReloading once.
        Assert.Equal(1, reloads);
        gun.StopAttack();
    }

    [Fact]
    public void TheInventoryReportsTakesAndHandsOutWeapons()
    {
        var inventory = Play.NewScene().inventory;
        // TakeBullets reports how many of the 30 asked for are held, 20, without lowering the
        // count.
        Assert.Equal(20, inventory.TakeBullets(Weapon.WeaponID.pistol, 30));
        Assert.Equal(20, inventory.BulletsCount(Weapon.WeaponID.pistol));
        inventory.RemoveBullets(Weapon.WeaponID.pistol, 30);
        // Removing more bullets than are held leaves none to take.
        Assert.Equal(0, inventory.TakeBullets(Weapon.WeaponID.pistol, 30));

        Assert.IsType<Knife>(inventory.NextWeapon(Weapon.WeaponID.noWeapon));
        // The weapon order wraps from molotov back to Fist.
        Assert.IsType<Fist>(inventory.NextWeapon(Weapon.WeaponID.molotov));
        Assert.IsType<ShotGun>(inventory.GiveWeapon(Weapon.WeaponID.shotgun));
        Assert.IsType<Fist>(inventory.GiveWeapon(Weapon.WeaponID.automatic));
    }

    [Fact]
    public void AKnifeInHandHurtsAndPushesWhatItHits()
    {
        var scene = Holding(Weapon.WeaponID.knife);
        // The knife is parented to the Hand object.
        Assert.Equal(GameObject.Find("Hand").transform, scene.weapon.transform.parent);
        scene.Run("attack");
        // One knife hit takes health from 100 to 80 and pushes the character up and forward.
        Assert.Equal(80, Health(scene));
        var push = scene.character.GetComponent<Rigidbody>().velocity;
        Assert.True(push.y > 0 && push.z > 0);
    }

    [Fact]
    public void AFistDoesNothing()
    {
        var scene = Play.NewScene();
        scene.Run("attack");
        // A bare-handed attack leaves health at 100.
        Assert.Equal(100, Health(scene));
    }

    [Fact]
    public void AShotSoundsFlashesAndLeavesBloodOrSparks()
    {
        var scene = Holding(Weapon.WeaponID.pistol);
        // MSound.volume is static, so it is set back to 1 right after the shots.
        MSound.volume = 0.5f;
        scene.Run("attack");
        scene.Run("attack");
        MSound.volume = 1;
        var audio = scene.weapon.GetComponent<AudioSource>();
        Assert.True(audio.isPlaying);
        Assert.Equal(0.5f, audio.volume);
        // The two attacks leave health at 75 and push the character forward.
        Assert.Equal(75, Health(scene));
        Assert.True(scene.character.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
        Assert.NotNull(GameObject.Find("MuzzleFlash"));
        scene.Wait(0.1f);
        // The muzzle flash is gone within 0.1 s and the blood within 0.6 s.
        Assert.Null(GameObject.Find("MuzzleFlash"));
        scene.Wait(0.5f);
        Assert.Null(GameObject.Find("Blood(Clone)"));

        // The character has flown off: the crate behind it breaks at 0 health.
        scene.Run("attack");
        Assert.NotNull(GameObject.Find("Sparks(Clone)"));
        Assert.Contains("Crate: broken", scene.Describe());
    }

    [Fact]
    public void ARocketLeavesAnExplosionForTwoSeconds()
    {
        var scene = Holding(Weapon.WeaponID.rocketgun);
        scene.Run("attack");
        scene.Run("attack");
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        // The rocket's blast leaves the character at 100 health.
        Assert.Equal(100, Health(scene));
        // The explosion lasts no more than 2 s.
        scene.Wait(2);
        Assert.Null(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void AMolotovStartsAFireThatBurnsSpreadsAndGoesOut()
    {
        var scene = Holding(Weapon.WeaponID.molotov);
        scene.Run("attack");
        scene.Run("attack");
        var bottle = GameObject.Find("MolotovBottle(Clone)").transform;
        // The bottle flies at 10 along z without turning.
        Assert.Equal(10, bottle.GetComponent<Rigidbody>().velocity.z);
        Assert.Equal(Quaternion.identity, bottle.rotation);
        scene.Wait(0.5f);
        Assert.Null(GameObject.Find("MolotovBottle(Clone)"));
        // The bottle's sound outlives it.
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a != scene.weapon.GetComponent<AudioSource>());
        // There are two fires: one of them is on the character, which loses health.
        Assert.Equal(2, Object.FindObjectsOfType<Fire>().Length);
        Assert.NotNull(scene.character.GetComponentInChildren<Fire>());
        Assert.True(Health(scene) < 100);
        scene.Wait(5);
        // All fires are out within 5.5 s of the throw.
        Assert.Empty(Object.FindObjectsOfType<Fire>());

        // A throw that takes more than the clip holds empties it, and the next attack reloads.
        scene.weapon.bulletsConsumedPerShot = 2;
        scene.Run("attack");
        scene.Run("attack");
        // After these two attacks the clip reads 0.
        Assert.Equal(0, scene.weapon.WeaponAmmo);
    }
}
