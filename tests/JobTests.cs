using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

// the engine's state is static: one test at a time, each on a freshly built level
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, then the rules they rest on, played on the example's level with the keys a player holds.
public class JobTests
{
    private readonly Level level = new();
    private readonly StringWriter output = new();

    public JobTests() => Console.SetOut(output);

    private Vector3 PlayerAt => level.Player.transform.position;

    private void Play(params string[] commands) => Array.ForEach(commands, level.Run);

    private int Printed(string text) => output.ToString().Split(text).Length - 1;

    private float Walked(string command)
    {
        float x = PlayerAt.x;
        level.Run(command);
        return Math.Abs(PlayerAt.x - x);
    }

    private void FrozenUntilEClosesIt(GameObject popup)
    {
        Assert.True(popup.activeSelf);
        level.Run("Space");
        Assert.Equal(0f, Walked("D 10"));
        level.Run("E");
        Assert.False(popup.activeSelf);
        Assert.Equal(0.6f, Walked("D 10"), 3);
    }

    private static void Turned(float angle, Transform transform)
    {
        Quaternion expected = Quaternion.AngleAxis(angle, Vector3.forward);
        Assert.Equal(expected.z, transform.rotation.z, 0.01f);
        Assert.Equal(expected.w, transform.rotation.w, 0.01f);
    }

    [Fact]
    public void WalkMovesAtSpeedThreeAndFacesTheWay()
    {
        level.Run("A+W 25");
        Assert.Equal(-1.5f, PlayerAt.x, 3);
        Assert.Equal(1.5f, PlayerAt.y, 3);
        Assert.Equal(0.2f, level.Player.transform.localScale.x);
        Engine.Frame(KeyCode.D);
        Assert.Equal(-0.2f, level.Player.transform.localScale.x);
        Assert.Equal(3f, level.Player.GetComponent<Animator>().GetFloat("Speed"));
    }

    [Fact]
    public void SprintRunsAtFiveAndDrainsStamina()
    {
        // the first frame at walking speed, then 49 at 5 a second; the frame let go refills a little
        Assert.Equal(4.96f, Walked("LeftShift+A 50"), 3);
        Assert.Equal(1.005f / 2, level.StaminaBar.value, 0.001f);
    }

    [Fact]
    public void SprintOnceExhaustedWaitsForAFullRefill()
    {
        Play("LeftShift+A 101", "A 200");
        Assert.InRange(level.StaminaBar.value, 0.4f, 0.6f);
        Assert.Equal(0.6f, Walked("LeftShift+A 10"), 3);
        level.Run("A 200");
        Assert.True(level.StaminaBar.value >= 1);
        Assert.Equal(0.96f, Walked("LeftShift+A 10"), 3);
    }

    [Fact]
    public void FlashlightTurnsToTheWalkingDirection()
    {
        level.Run("A");
        Turned(90, level.Flashlight.transform);
        level.Run("S+D");
        Turned(-135, level.Flashlight.transform);
    }

    [Fact]
    public void FlashlightDrainsAndSpaceWindsItUpStandingStill()
    {
        level.Run("- 50");
        Assert.Equal(100 - (51 * 0.04f), level.PowerBar.value, 3);
        Assert.Equal(0f, Walked("Space+D 20"));
        Assert.Equal(97.96f + (20 * 0.08f) - 0.04f, level.PowerBar.value, 3);
        Assert.Equal(0.6f, Walked("D 10"), 3);
    }

    [Fact]
    public void PowerStopsAtFullAndTheConeKeepsWithinItsClamps()
    {
        level.Run("Space 50");
        Assert.Equal(99.96f, level.PowerBar.value, 3);
        Light2D cone = level.Flashlight;
        Assert.Equal((140f, 90f, 10f, 2.5f), (cone.pointLightOuterAngle, cone.pointLightInnerAngle, cone.pointLightOuterRadius, cone.pointLightInnerRadius));
        level.Run("- 1760");
        Assert.Equal((60f, 30f), (cone.pointLightOuterAngle, cone.pointLightInnerAngle));
        Assert.Equal(level.PowerBar.value / 10, cone.pointLightOuterRadius, 1);
        Assert.Equal(level.PowerBar.value / 20, cone.pointLightInnerRadius, 1);
    }

    [Fact]
    public void PromptPlaysOnEnteringAndLeavingAndEActsOnTheOneInReach()
    {
        level.Run("D 40");
        Assert.Equal(1, Printed("Feedback played on Chest1"));
        level.Run("A 40");
        Assert.Equal(2, Printed("Feedback played on Chest1"));
        Play("D 40", "E");
        Assert.Equal(1, Printed("Interacted with Chest1"));
    }

    [Fact]
    public void ChestGivesAPieceShowsItAndFreezesThePlayerUntilClosed()
    {
        Play("D 40", "E");
        Assert.Equal(1, Printed("Sound: chest"));
        Assert.True(level.Chest1 == null);
        Assert.Equal(1, level.Player.puzzlePieces);
        Assert.Equal("0/3Picture Pieces\nIn Inventory : 1\n", level.PuzzleText.text);
        Assert.Equal("Chest1 sprite", level.Popup.transform.GetChild(1).GetComponent<Image>().sprite.name);
        FrozenUntilEClosesIt(level.Popup);
    }

    [Fact]
    public void PuzzleItemIsPickedUp()
    {
        Play("D 150", "E");
        Assert.Equal(1, level.Player.puzzlePieces);
        Assert.True(UnityEngine.Object.FindObjectOfType(typeof(PuzzleItem)) == null);
    }

    [Fact]
    public void PuzzleBaseTakesThePiecesAndTheThirdCompletesThePicture()
    {
        Play("D 50", "E", "E", "D 50", "E", "E", "D 50", "E", "D 50", "E");
        Assert.Equal("1/3Picture Pieces\nIn Inventory : 2\n", level.PuzzleText.text);
        Assert.Equal(0, Printed("Over"));
        Play("E", "E");
        Assert.Equal("3/3Picture Pieces\nIn Inventory : 0\n", level.PuzzleText.text);
        Assert.Equal(1, Printed("Sound: puzzle complete"));
        Assert.Equal(1, Printed("Transition animator: Over"));
    }

    [Fact]
    public void PuzzleBaseWithNoPieceSaysSoAndNothingChanges()
    {
        Play("D 200", "E");
        Assert.Equal(1, Printed("You don't have any puzzle pieces!"));
        Assert.Equal("0/3Picture Pieces\nIn Inventory : 0\n", level.PuzzleText.text);
        Assert.Equal(0, level.Player.puzzlePieces);
    }

    [Fact]
    public void PuzzleBoardOpensFrozenAndClosesWithE()
    {
        Play("D 250", "E");
        FrozenUntilEClosesIt(level.PuzzleUI);
    }

    [Fact]
    public void SwitchesLightTheirFiresAndAllThreeKillTheGhost()
    {
        Play("D 300", "E");
        Assert.Equal(new[] { true, false, false }, level.Fires.Select(f => f.activeSelf));
        Assert.Equal(1, Printed("Sound: switch\nSound: fire\n"));
        Play("D 50", "E", "D 50", "- 10");
        Assert.Equal(0, Printed("Ghost animator: Dead"));
        Play("E", "- 10");
        Assert.Equal(1, Printed("Ghost animator: Dead"));
    }

    [Fact]
    public void EnemyPatrolsItsWaypointsInALoop()
    {
        Transform enemy = level.Enemy.transform;
        level.Run("- 70");
        Assert.Equal(2.9f, enemy.position.x, 1);
        Assert.Equal(-0.2f, enemy.localScale.x);
        Turned(-90, enemy.GetChild(0));
        Turned(-90, level.EnemyLight.transform);
        level.Run("- 60");
        Assert.Equal(0.2f, enemy.localScale.x);
        Turned(90, level.EnemyLight.transform);
        level.Run("- 60");
        Assert.Equal(-0.2f, enemy.localScale.x);
        Assert.Equal(-8f, enemy.position.y, 3);
    }

    [Fact]
    public void EnemyChasesKillsAndThePlayerRespawns()
    {
        level.Run("S 80");
        for (int i = 0; i < 100 && Printed("Sound: jumpscare") == 0; i++)
        {
            Engine.Frame(KeyCode.S);
        }

        Assert.Equal(1, Printed("Sound: jumpscare"));

        Vector3 seen = PlayerAt, waiting = level.Enemy.transform.position;
        int frames = 0;
        for (; frames < 100 && level.Enemy.transform.position.Equals(waiting); frames++)
        {
            Engine.Frame(KeyCode.S);
            Assert.Equal(0.5f, level.EnemyLight.intensity);
        }

        Assert.InRange(frames * Time.deltaTime, 0.75f, 0.82f);
        Assert.Equal(seen, PlayerAt);
        Vector3 rushing = level.Enemy.transform.position;
        Engine.Frame();
        Assert.Equal(12 * Time.deltaTime, Vector2.Distance(rushing, level.Enemy.transform.position), 3);
        level.Run("- 20");
        Assert.False(level.Player.gameObject.activeSelf);
        Assert.Equal(1, Printed("Sound: teleport"));
        Assert.Equal(0.001f, level.EnemyLight.intensity);
        Assert.Equal(1, Printed("Player unfrozen!"));
        level.Run("- 100");
        Assert.True(level.Player.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 0), PlayerAt);
        Assert.Equal(100f, level.PowerBar.value, 0);
        Assert.Equal(0.6f, Walked("A 10"), 3);
    }

    [Fact]
    public void LampFlickersEveryTwoOrThreeFrames()
    {
        var changes = new List<int>();
        for (int frame = 1; frame <= 12; frame++)
        {
            float intensity = level.Lamp.intensity;
            Engine.Frame();
            if (level.Lamp.intensity != intensity)
            {
                changes.Add(frame);
                Assert.InRange(level.Lamp.intensity, 0.5f, 1f);
                Assert.InRange(level.Lamp.pointLightOuterRadius, 1f, 2f);
            }
        }

        int every = changes[1] - changes[0];
        Assert.InRange(every, 2, 3);
        Assert.Equal(Enumerable.Range(0, 12 / every).Select(i => every * (i + 1)), changes);
    }

    [Fact]
    public void CameraSizesToTheScreenAndEasesTowardThePlayer()
    {
        level.Run("D 50");
        Assert.Equal(1080 / 200f, level.Camera.GetComponent<Camera>().orthographicSize);
        Assert.InRange(level.Camera.transform.position.x, 0.1f, PlayerAt.x - 1);
        Assert.Equal(-10f, level.Camera.transform.position.z, 3);
    }

    [Fact]
    public void EscapeQuits()
    {
        level.Run("D");
        level.Run(" ");
        Assert.False(Engine.quit);
        level.Run("Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SingletonFindsTheLevelsOneOrMakesOne()
    {
        Assert.Same(level.Player, Singleton<PlayerController>.Instance);
        Engine.Clear();
        UIController made = Singleton<UIController>.Instance;
        Assert.Equal("(singleton) UIController", made.gameObject.name);
        Assert.Same(made, Singleton<UIController>.Instance);
        UnityEngine.Object.Destroy(made.gameObject);
        Engine.Frame();
        Assert.NotNull(Singleton<UIController>.Instance);
    }

    [Fact]
    public void ENeedsSomethingInReachAndAnOpenedChestAnswersNoMore()
    {
        level.Run("E");
        Assert.Equal(0, Printed("Interacted"));
        Play("D 40", "E", "E", "E");
        Assert.Equal(1, Printed("Interacted with Chest1"));
        Assert.Equal(1, level.Player.puzzlePieces);
    }
}
