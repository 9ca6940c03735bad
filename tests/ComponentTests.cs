/*
 * Checks single game components in a fresh scene from Play.NewScene: the pulsing go button, the
 * shop's sold-out label, the car name's fade, patient setup, ragdoll clearing and the tooltip.
 * Each test advances time with scene.Wait and reads results from component state or from
 * Play.Shown, which gives null when no enabled Text of that name is found. Time.timeScale is
 * global, so a test that sets it changes it for the rest of that test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class ComponentTests
{
    [Fact]
    public void TheGoButtonPulsesOnUnscaledTime()
    {
        var scene = Play.NewScene();
        // With the scale at 0, the pulse is expected to keep running on unscaled time: the scale
        // is 1.05 after 15 frames and back to 1 after 16 more.
        Time.timeScale = 0;
        scene.Wait(15 * Scene.FrameLength);
        Assert.Equal(1.05f, scene.go.transform.localScale.x);
        scene.Wait(16 * Scene.FrameLength);
        Assert.Equal(1f, scene.go.transform.localScale.x);
    }

    [Fact]
    public void TheShopSaysSoldOutOnceEveryOfferIsGot()
    {
        var scene = Play.NewScene();
        // 100 covers the gold prices seen in ShopTests: aid at 50 and energy at 30 leave 20.
        CharParameters_Kostil.inst.Money = 100;
        Time.timeScale = 0;
        foreach (var offer in scene.shop.Keys.ToArray())
            scene.Run("buy " + offer);
        // At scale 0, a waited second does not bring up the label; once the scale is back at 1,
        // 0.2 s is enough.
        scene.Wait(1);
        Assert.Null(Play.Shown("SoldOut"));
        Time.timeScale = 1;
        scene.Wait(0.2f);
        Assert.Equal("Sold out", Play.Shown("SoldOut"));
    }

    [Fact]
    public void TheCarNameFadesOppositeToTheFadeImageAndGetsItsAlphaBack()
    {
        var scene = Play.NewScene();
        var name = GameObject.Find("CarName").GetComponent<Text>();
        Assert.Equal(1f, name.color.a);
        GameObject.Find("Fade").GetComponent<Image>().color = new Color(0, 0, 0, 0.25f);
        scene.Wait(Scene.FrameLength);
        // The name's alpha is 1 minus the fade's alpha: 1 − 0.25 = 0.75 after one frame.
        Assert.Equal(0.75f, name.color.a);
        name.gameObject.SetActive(false);
        // Deactivating the name is expected to restore alpha 1 at once, with no frame waited.
        Assert.Equal(1f, name.color.a);
    }

    [Fact]
    public void EachPatientShowsOneSkinAndAnArrowOverIt()
    {
        var scene = Play.NewScene();
        scene.Run("go");
        foreach (var n in Play.Waiting(scene))
        {
            // Waiting gives 1-based indices, hence n - 1.
            var patient = scene.patients.transform.GetChild(n - 1);
            var skins = patient.GetComponentInChildren<ChildRandomActiveOne>().transform;
            // Exactly one of the first three skin children is active.
            Assert.Single(Enumerable.Range(0, 3), i => skins.GetChild(i).gameObject.activeSelf);
            Assert.Contains(patient.GetComponent<Animator>().GetFloat("StateIdle"), new[] { 0f, 0.1f, 0.4f, 0.6f });
            var arrow = patient.GetComponentInChildren<ArrowAnimation>();
            Assert.Same(patient, arrow.targetGoal);
            // The arrow points at its own patient and sits 3 units above it.
            Assert.Equal(patient.position + Vector3.up * 3, arrow.transform.position);
        }
    }

    [Fact]
    public void ClearStripsJointsThenBodiesThenColliders()
    {
        Play.NewScene();
        var ragdoll = new GameObject("Ragdoll");
        ragdoll.AddComponent<SphereCollider>();
        ragdoll.AddComponent<ClearRagdoll>();
        var arm = new GameObject("Arm");
        arm.transform.SetParent(ragdoll.transform);
        // Joint declares RequireComponent(typeof(Rigidbody)); the asserts below expect no joint,
        // body or collider left on the root or the arm.
        arm.AddComponent<Joint>();
        arm.AddComponent<SphereCollider>();
        ragdoll.SendMessage("Clear");
        Assert.Empty(ragdoll.GetComponentsInChildren<Joint>());
        Assert.Empty(ragdoll.GetComponentsInChildren<Rigidbody>());
        Assert.Empty(ragdoll.GetComponentsInChildren<Collider>());
    }

    [Fact]
    public void TheTooltipStartsHiddenAndShowsItsTextAtAnOffset()
    {
        Play.NewScene();
        var tooltip = BoundTooltipItem.Instance;
        Assert.False(tooltip.IsActive);
        tooltip.ToolTipOffset = new Vector3(0, 10, 0);
        tooltip.ShowTooltip("Heals you", new Vector3(5, 5, 0));
        Assert.True(tooltip.IsActive);
        Assert.Equal("Heals you", Play.Shown("TooltipText"));
        // (5, 5, 0) plus the (0, 10, 0) offset is (5, 15, 0); the two are compared through
        // ToString.
        Assert.Equal(new Vector3(5, 15, 0).ToString(), tooltip.transform.position.ToString());
        tooltip.HideTooltip();
        Assert.Null(Play.Shown("TooltipText"));
    }
}
