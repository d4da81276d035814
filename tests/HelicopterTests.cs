/*
 * Checks the helicopter ride script in three ways. Its animation waits for Constants.BeginPressed.
 * The level's clip holds while an enemy is in frame until the soldier kills reach the number sent.
 * The hand hint and the HUD follow the tutorial preference and the ShowHud flag.
 */
using UnityEngine;
using Xunit;
using static Program;

public class HelicopterTests : World
{
    readonly TrainSniperHeliActivationScript ride;

    public HelicopterTests()
    {
        ride = Scenes.BuildHelicopter();
    }

    [Fact]
    public void Ride_PlaysOnlyOnceBeginIsPressed()
    {
        Run(1);
        Assert.False(ride.GetComponent<Animation>().isPlaying);
        Constants.BeginPressed = true;
        Run(0.25f);
        Assert.True(ride.GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void EnemyInFrame_HoldsTheLevelsClipUntilTheKillsReachItsNumber()
    {
        // With level 3 selected, the clip that gets held is the one named "Level2".
        Constants.Selected_Level = 3;
        Constants.kill_count_soldier = 1;
        Engine.Step(0.25f);
        ride.gameObject.SendMessage("EnemyInFrame", 2);
        AnimationState clip = ride.GetComponent<Animation>()["Level2"];
        Run(2);
        // One kill is below the two that were sent, so the clip stays stopped.
        Assert.Equal(0, clip.speed);
        Constants.kill_count_soldier = 2;
        Run(0.75f);
        Assert.Equal(0, clip.speed);
        Run(0.5f);
        // The clip starts again between 0.75 and 1.25 seconds after the kills reach two, not at
        // once.
        Assert.Equal(1, clip.speed);
    }

    [Fact]
    public void HandHint_ShowsInTheTutorialOnly_AndTheHudFollowsTheFlag()
    {
        ride.gameObject.SendMessage("ActivateHandAnim");
        Assert.True(ride._HandAnim.gameObject.activeSelf && ride.HudItems.gameObject.activeSelf && ride.GameItems.gameObject.activeSelf);
        ride._HandAnim.gameObject.SetActive(false);
        Constants.WaitForAnimation = true;
        Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
        ride.gameObject.SendMessage("ActivateHandAnim");
        // Once the gameplay tutorial is done, the hint stays hidden and WaitForAnimation is
        // cleared.
        Assert.False(ride._HandAnim.gameObject.activeSelf || Constants.WaitForAnimation);
        ride.gameObject.SendMessage("ShowHud", 0);
        Assert.False(ride.HudItems.gameObject.activeSelf || ride.GameItems.gameObject.activeSelf);
    }
}
