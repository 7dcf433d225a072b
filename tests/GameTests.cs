/*
 * Each test builds a level scene by name, feeds it text commands and checks the result through
 * Host.Log, the world's brightness and contrast, the apply button and component fields read by
 * reflection. Play creates the Scene and hands its commands to Run, which Play's callers can call
 * again to continue the same scene. Assertions about the log depend on what earlier commands in
 * the same test have added to it.
 */
using Kino;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-ins keep the scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// True once any entry in Host.Log equals "event LevelFinished" exactly.
    /// </summary>
    static bool Finished => Host.Log.Contains("event LevelFinished");

    static Scene Play(string name, params string[] commands)
    {
        Scene scene = new Scene(name);
        Run(scene, commands);
        return scene;
    }

    static void Run(Scene scene, params string[] commands)
    {
        foreach (string command in commands)
        {
            // Scene.Do returns null when a command succeeds, so a non-null return fails the test
            // at that command. To expect a refused command, a test calls Do directly and asserts
            // NotNull.
            Assert.Null(scene.Do(command));
        }
    }

    /// <summary>
    /// Apply counts as unlocked when the ApplyBehaviour on the apply object reports isInteractable.
    /// </summary>
    static bool Unlocked(Scene scene) => scene.apply.GetComponent<ApplyBehaviour>().isInteractable;

    /// <summary>
    /// GetField(name) with no binding flags finds only public fields. A name that does not match
    /// one gives null and then a NullReferenceException, not a clean assertion failure.
    /// </summary>
    static T Field<T>(Scene scene, string name) => (T)scene.component.GetType().GetField(name).GetValue(scene.component);

    [Fact]
    public void OpenApplyFinishesTheLevel()
    {
        Play("SectionManager1_1_1", "apply");
        Assert.True(Finished);
    }

    [Fact]
    public void ApplyStaysLockedUntilApplyToggleTrue()
    {
        Scene scene = Play("SectionManager1_1_2", "apply");
        Assert.False(Finished);
        Run(scene, "call ApplyToggleTrue", "apply");
        Assert.True(Finished);
    }

    [Fact]
    public void ToggleOnResetsTheForcedBrightnessAndOffRelocksNothing()
    {
        Scene scene = Play("SectionManager1_1_3");
        // This level starts at brightness 0.2 with apply locked. The first toggle click sets
        // brightness to 0.5, and the second click leaves apply usable.
        Assert.Equal(0.2f, scene.world.Brightness);
        Assert.False(Unlocked(scene));
        Run(scene, "click BrightnessToggle");
        Assert.Equal(0.5f, scene.world.Brightness);
        Run(scene, "click BrightnessToggle", "apply");
        Assert.True(Finished);
    }

    [Fact]
    public void BrightnessWindowUnlocksApply()
    {
        // The boundaries are probed from both sides: 0.7 and 0.82 stay locked, while 0.71 and 0.81
        // unlock.
        Scene scene = Play("SectionManager1_1_4", "brightness 0.71");
        Assert.True(Unlocked(scene));
        Run(scene, "brightness 0.82");
        Assert.False(Unlocked(scene));
        Run(scene, "brightness 0.7");
        Assert.False(Unlocked(scene));
        Run(scene, "brightness 0.81", "apply");
        Assert.True(Finished);
    }

    [Fact]
    public void ActivatorToggleIsSetInTheDarkAndApplyNeedsItAndLight()
    {
        Scene scene = Play("SectionManager1_1_5");
        // At the starting brightness the activator click is refused. Reaching 0.44 before the
        // activator is set does not unlock apply. After dropping to 0.35 the click succeeds, and
        // 0.43 is still too dark while 0.44 unlocks.
        Assert.NotNull(scene.Do("click applyActivator"));
        Run(scene, "brightness 0.44");
        Assert.False(Unlocked(scene));
        Run(scene, "brightness 0.35", "click applyActivator", "brightness 0.43");
        Assert.False(Unlocked(scene));
        Run(scene, "brightness 0.44", "apply");
        Assert.True(Finished);
    }

    [Fact]
    public void ContrastFromPointSevenUnlocksApply()
    {
        // The 0.69 attempt leaves the level unfinished, and 0.7 is the first passing value tried.
        Scene scene = Play("SectionManager1_2_1", "contrast 0.69", "apply");
        Assert.False(Finished);
        Run(scene, "contrast 0.7", "apply");
        Assert.True(Finished);
    }

    [Fact]
    public void ContrastFadesTheLeftImageAndFreesItsClicks()
    {
        Scene scene = Play("SectionManager1_2_2", "contrast 0.79");
        Image image = Field<Image>(scene, "leftImage");
        Assert.False(Unlocked(scene));
        Assert.True(image.raycastTarget);
        Run(scene, "contrast 0.8");
        // At contrast 0.8 the left image drops to alpha 0.25 and stops taking raycasts, so clicks
        // pass through to apply.
        Assert.Equal(0.25f, image.color.a, 0.001f);
        Assert.False(image.raycastTarget);
        Run(scene, "apply");
        Assert.True(Finished);
    }

    [Fact]
    public void HintAppearsOnlyAfterThirtySeconds()
    {
        // 29.9 seconds keeps the hint hidden. The extra 0.2 brings the total to 30.1 seconds and
        // shows it.
        Scene scene = Play("SectionManager1_2_2", "wait 29.9");
        Assert.False(Field<GameObject>(scene, "hintText").activeSelf);
        Run(scene, "wait 0.2");
        Assert.True(Field<GameObject>(scene, "hintText").activeSelf);
    }

    [Fact]
    public void ContrastOverBrightnessGapRevealsApply()
    {
        Scene scene = Play("SectionManager1_2_3", "contrast 0.86");
        Assert.False(Unlocked(scene));
        Run(scene, "contrast 0.88");
        Assert.True(Unlocked(scene));
        // Unlocking at 0.88 also raises the apply CanvasGroup alpha above 0.67.
        Assert.True(scene.apply.GetComponent<CanvasGroup>().alpha > 0.67f);
        Run(scene, "apply");
        Assert.True(Finished);
    }

    [Fact]
    public void BossFallsAfterThreePhases()
    {
        // Phase 1 needs brightness 0.2 and three right-button clicks before apply. Phase 2 also
        // needs a collision with Apply on top of brightness 0.3 and contrast 0.9. Phase 3 needs
        // contrast 0.95.
        Scene scene = Play("SectionManager1_2_Boss", "brightness 0.2", "click rightButton", "click rightButton", "click rightButton", "apply");
        Assert.True(Field<GameObject>(scene, "enablePhase2").activeSelf);
        Run(scene, "brightness 0.3", "contrast 0.9", "apply");
        Assert.False(Field<GameObject>(scene, "enablePhase3").activeSelf);
        Run(scene, "collide Apply", "apply");
        Assert.True(Field<GameObject>(scene, "enablePhase3").activeSelf);
        Assert.DoesNotContain("event KillBoss", Host.Log);
        Run(scene, "contrast 0.95", "apply");
        Assert.Contains("event KillBoss", Host.Log);
    }

    [Fact]
    public void BossDrainCostsOneLifePerDipAndTheThirdEndsTheGame()
    {
        // One second in, brightness is 0.6. After a further 9 seconds the whole log is exactly the
        // hurt sound and one UseLife trigger. Each StartDecay followed by 5 seconds costs one more
        // life, and the third triggers GameOver.
        Scene scene = Play("SectionManager1_2_Boss", "wait 1");
        Assert.Equal(0.6f, scene.world.Brightness, 0.01f);
        Run(scene, "wait 4", "wait 5");
        Assert.Equal(new[] { "sound classic_hurt", "trigger LifesBarAnimator.UseLife" }, Host.Log);
        Run(scene, "call StartDecay", "wait 5");
        Assert.Equal(2, Host.Log.Count(e => e == "trigger LifesBarAnimator.UseLife"));
        Assert.DoesNotContain("event GameOver", Host.Log);
        Run(scene, "call StartDecay", "wait 5");
        Assert.Contains("event GameOver", Host.Log);
    }

    [Fact]
    public void SliderWindowOpensTheNextSectionAndOutsideItApplyShakes()
    {
        Scene scene = Play("SectionManager1_3_1", "brightness 0.7", "brightness 0.83", "apply");
        // Brightness 0.83 is outside the window, so apply rotates instead of opening the section.
        // The 0.5-second wait comes before the in-window value 0.67.
        Assert.NotEqual(0f, scene.apply.transform.eulerAngles.z);
        Assert.False(Field<GameObject>(scene, "newSection").activeSelf);
        Run(scene, "wait 0.5", "brightness 0.67", "apply");
        Assert.True(Field<GameObject>(scene, "newSection").activeSelf);
        // Opening the next section also deactivates this section manager's own object.
        Assert.False(scene.component.gameObject.activeSelf);
        Run(scene, "brightness 0.9");
        Assert.True(scene.apply.GetComponent<Doozy.Engine.UI.UIButton>().NormalLoopAnimation.IsPlaying);
    }

    [Fact]
    public void ContrastRevealLetsApplyFinishAndLockedApplyDoesNot()
    {
        Scene scene = Play("SectionManager1_3_2", "contrast 0.86", "apply");
        Assert.False(Finished);
        Run(scene, "contrast 0.88", "apply");
        Assert.True(Finished);
    }

    [Theory]
    [InlineData("SectionManager1_4_1", true)]
    [InlineData("SectionManager1_4_2", false)]
    [InlineData("SectionManager1_4_3", false)]
    public void NightLevelsTintTheCamera(string name, bool glitch)
    {
        Play(name, "apply");
        // Color32 (17, 16, 48, 255) is converted to Color for comparison. Only level 1_4_1 also
        // turns on AnalogGlitch.
        Assert.Equal((Color)new Color32(17, 16, 48, 255), Camera.main.backgroundColor);
        Assert.Equal(glitch, Camera.main.GetComponent<AnalogGlitch>().enabled);
        Assert.True(Finished);
    }

    [Fact]
    public void ApplyFadesInWithBrightnessAndUnlocksFromPointSix()
    {
        Scene scene = Play("SectionManager1_4_4", "brightness 0.3");
        // Brightness 0.3 gives an apply alpha of 0.6. Unlocking starts at exactly 0.6, since 0.59
        // stays locked.
        Assert.Equal(0.6f, scene.apply.GetComponent<CanvasGroup>().alpha, 0.001f);
        Run(scene, "brightness 0.59");
        Assert.False(Unlocked(scene));
        Run(scene, "brightness 0.6", "apply");
        Assert.True(Finished);
    }

    [Fact]
    public void ContrastDrainsOnlyAfterStartDecaying()
    {
        Scene scene = Play("SectionManager1_4_5", "contrast 0.69");
        Assert.False(Unlocked(scene));
        Run(scene, "contrast 0.7", "wait 1");
        Assert.True(Unlocked(scene));
        // Contrast holds at 0.7 through the first wait. After StartDecaying, one second takes it
        // to 0.49, which relocks apply.
        Run(scene, "call StartDecaying", "wait 1");
        Assert.Equal(0.49f, scene.world.Contrast, 0.01f);
        Assert.False(Unlocked(scene));
    }

    [Fact]
    public void ColorLerpTintsItsImage()
    {
        Scene scene = Play("ColorLerp", "set colorLerp 0.25");
        // A lerp value of 0.25 tints the image grey at 0.75 per channel.
        Assert.Equal(new Color(0.75f, 0.75f, 0.75f), scene.component.GetComponent<Image>().color);
    }

    [Fact]
    public void OneHitPunchesOnceAndTheBarReturns()
    {
        Scene scene = Play("CollideStartTween_BossBrightness", "collide BrightnessCollider");
        Transform bar = Field<Transform>(scene, "brightnessBar");
        Assert.NotEqual(1f, bar.localScale.x);
        // A second hit within 0.4 seconds adds no sound, and by then the bar's x scale is back to
        // exactly 1.
        Run(scene, "collide BrightnessCollider", "wait 0.4");
        Assert.Equal(new[] { "sound collide" }, Host.Log);
        Assert.Equal(1f, bar.localScale.x, 0.0001f);
        // The background collider logs its own sound, bringing the count to 2, and punches the
        // background scale.
        Run(scene, "collide BackgroundCollider");
        Assert.Equal(2, Host.Log.Count);
        Assert.NotEqual(1f, Field<Transform>(scene, "background").localScale.x);
    }

    [Fact]
    public void RemapAndEaseBezierGiveTheValuesTheLevelsRelyOn()
    {
        // Remap maps linearly and also handles reversed ranges. For example, 0.8 in [0.6, 1] gives
        // t = 0.5, and 1 + 0.5 × (−1.5) = 0.25. Likewise 0.2 in [0.4, 0.2] maps to 1.
        Assert.Equal(0f, Utilities.Remap(0.5f, 0f, 1f, 1f, -1f), 0.0001f);
        Assert.Equal(0.5f, Utilities.Remap(0.5f, 0f, 1f, -1f, 2f), 0.0001f);
        Assert.Equal(2f, Utilities.Remap(1f, 0f, 1f, -1f, 2f), 0.0001f);
        Assert.Equal(0.25f, Utilities.Remap(0.8f, 0.6f, 1f, 1f, -0.5f), 0.0001f);
        Assert.Equal(1f, Utilities.Remap(0.2f, 0.4f, 0.2f, 0f, 1f), 0.0001f);
        // With arguments (1, 0, 1, 0), easeBezier gives 1, 0.5 and 0 at t = 0, 0.5 and 1.
        Assert.Equal(1f, Utilities.easeBezier(1, 0, 1, 0, 0));
        Assert.Equal(0.5f, Utilities.easeBezier(1, 0, 1, 0, 0.5f), 0.0001f);
        Assert.Equal(0f, Utilities.easeBezier(1, 0, 1, 0, 1));
    }
}
