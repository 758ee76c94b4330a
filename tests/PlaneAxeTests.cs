/*
 * These xUnit tests drive the mod through Host one frame at a time and check the lines written to
 * the console. The constructor resets the statics of the mod and the stubs and points Console at a
 * fresh writer, so each test starts with no player, no bundle and no loaded assets. Frame empties
 * the captured text first, so its result holds only that frame's lines, while Lines returns
 * everything since the last clear.
 */
using Il2CppTheForest.Utils;
using MelonLoader;
using PlaneAxeMod;
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time over the shared static state.
public class PlaneAxeTests
{
    const string HeldSwapped = "held axe: mesh planeAxe, material DefaultMat, enabled True";
    StringWriter output = new StringWriter();

    public PlaneAxeTests()
    {
        PlaneAxeClass.TacAxeHeld = null;
        PlaneAxeClass.TacAxeInventory = null;
        PlaneAxeClass.planeaxeMaterial = null;
        PlaneAxeClass.axeIsBlack = false;
        PlaneAxeClass.loadedBundle = null;
        LocalPlayer._instance = null;
        LocalPlayer.IsInInventory = false;
        GameObject.registered.Clear();
        Console.SetOut(output);
    }

    string[] Frame(MelonMod mod, string line)
    {
        output.GetStringBuilder().Clear();
        Host.Frame(mod, line);
        return Lines();
    }

    string[] Lines()
    {
        // RemoveEmptyEntries drops blank lines, so indexes count only printed text.
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void FindsTheModThroughMelonInfoAndLoadsItsBundle()
    {
        Assert.IsType<PlaneAxeClass>(Host.Load());
        Assert.Equal("Mod Loaded", Lines()[0]);
        // Loading alone prints four lines; in the missing-bundle test the line at index 4 comes
        // after those four.
        Assert.Equal(4, Lines().Length);
        Assert.NotNull(PlaneAxeClass.loadedBundle);
    }

    [Fact]
    public void LoadsTheAssetsOnceWithTheGameShader()
    {
        PlaneAxeClass mod = (PlaneAxeClass)Host.Load();
        // The first three lines of the frame that spawns the player must be the asset loading,
        // printed before the axe report.
        Assert.Equal(new[] { "Plane Axe Prefab Loaded", "Shader Applied to Orange Material", "Shader Applied to Black Material" }, Frame(mod, "player")[..3]);
        // A second frame must not load the prefab again.
        Assert.DoesNotContain("Plane Axe Prefab Loaded", Frame(mod, ""));
        Assert.Equal("planeAxe", mod.loader.mesh.name);
        Assert.Equal("Sons/Weapons/Lit BloodReveal Small Drops", mod.loader.original.shader.name);
        Assert.Same(mod.loader.original.shader, mod.loader.black.shader);
    }

    [Fact]
    public void ShowsThePlaneAxeOnTheVisibleAxe()
    {
        MelonMod mod = Host.Load();
        Assert.Contains(HeldSwapped, Frame(mod, "player"));
        Assert.Contains("inventory axe: mesh planeAxe, material DefaultMat, enabled True", Frame(mod, "inventory"));
    }

    [Fact]
    public void AltGrFlipsTheColourInThatFrame()
    {
        MelonMod mod = Host.Load();
        Frame(mod, "player");
        // In the AltGr frame the colour line comes first and the held axe already shows BlackMat;
        // the next AltGr returns it to DefaultMat.
        Assert.Equal(new[] { "Is Axe BlackTrue", "held axe: mesh planeAxe, material BlackMat, enabled True" }, Frame(mod, "altgr")[..2]);
        Assert.Contains(HeldSwapped, Frame(mod, "altgr"));
    }

    [Fact]
    public void DoesNothingBeforeThePlayerExists()
    {
        // With no player there is no output at all, even with AltGr pressed and the inventory
        // toggled.
        Assert.Empty(Frame(Host.Load(), "altgr inventory"));
    }

    [Fact]
    public void IgnoresAltGrBeforeTheAssetsLoad()
    {
        Assert.Contains(HeldSwapped, Frame(Host.Load(), "player altgr"));
        Assert.False(PlaneAxeClass.axeIsBlack);
    }

    [Fact]
    public void SaysSoWhenTheBundleIsMissing()
    {
        string bundle = Path.Combine(Path.GetDirectoryName(typeof(PlaneAxeClass).Assembly.Location), "PlaneAxeMod/modbundle");
        // The bundle is moved aside and restored in finally, so the file comes back even if Load
        // throws.
        File.Move(bundle, bundle + ".away");
        try
        {
            Host.Load();
        }
        finally
        {
            File.Move(bundle + ".away", bundle);
        }
        Assert.Equal("Asset Bundle Failed to Load", Lines()[4]);
        Assert.Null(PlaneAxeClass.loadedBundle);
    }
}
