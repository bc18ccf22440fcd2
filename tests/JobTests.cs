/*
 * Runs the game without a window through Program.Start and Program.Step and checks its jobs by the
 * text it writes and by the state of objects found by name. Play sends console output into the
 * shared screen writer and error output into log, so assertions can match lines such as "sound
 * step", "scene mainmenu" or "EndScreen shown". Helpers find the player's copy by the "(Clone)"
 * suffix that Instantiate adds, reach the spawner's private fields by reflection, and build loot
 * either as prefab copies or as bare Items. Static Unity state such as Screen and QualitySettings
 * outlives a test, so the settings tests set it before they play.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Object = UnityEngine.Object;

// A test a job of the game, through the start's scenes and typed steps, then the rules the jobs rest on.
public class JobTests
{
    /// <summary>
    /// Both writers are static and shared by all tests; Play makes them the console's out and error
    /// writers on every call.
    /// </summary>
    static readonly StringWriter screen = new StringWriter(), log = new StringWriter();

    // Loads a scene from the start (none: stays in the current one), plays the steps and returns what the screen showed
    // since the last call; log holds what the game logged in this call.
    static string Play(string scene, params string[] steps)
    {
        Console.SetOut(screen);
        Console.SetError(log);
        log.GetStringBuilder().Clear();
        if (scene != null) Program.Start(scene);
        foreach (var step in steps) Program.Step(step);
        // Reading and then clearing means the next call shows only its own output, plus anything
        // written between calls, such as by a direct GethitUp.
        var shown = screen.ToString();
        screen.GetStringBuilder().Clear();
        return shown;
    }

    /// <summary>
    /// Keeps the matching lines in order; the tests compare these sequences exactly, so an extra
    /// matching line fails them.
    /// </summary>
    static string[] Lines(string shown, string start) => shown.Split(Environment.NewLine).Where(l => l.StartsWith(start)).ToArray();

    /// <summary>
    /// Finds only an active player copy; it gives null before the player is spawned or after it is
    /// hidden.
    /// </summary>
    static GameObject Player => GameObject.Find("Player(Clone)");

    static PlayerController Controller => Player.GetComponent<PlayerController>();

    /// <summary>
    /// Gives null when no such private instance field exists, and the callers' GetValue on it then
    /// throws.
    /// </summary>
    static FieldInfo Field<T>(string name) => typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

    static NetworkSpawner ItemSpawner => GameObject.Find("ItemSpawner").GetComponent<NetworkSpawner>();

    static List<GameObject> LootPrefabs => (List<GameObject>)Field<NetworkSpawner>("items").GetValue(ItemSpawner);

    /// <summary>
    /// The copy enters the world and, being active, wakes at once, as the stub's Instantiate does.
    /// </summary>
    static GameObject Drop(Vector3 at) => Object.Instantiate(LootPrefabs[0], at, Quaternion.identity);

    /// <summary>
    /// A bare Item with only its value set, used to fill the bag or score without picking anything
    /// up.
    /// </summary>
    static Item Loot(int value)
    {
        var item = ScriptableObject.CreateInstance<Item>();
        item.value = value;
        return item;
    }

    [Fact]
    public void HostStartMakesTheLocalPlayerAndAnotherPlayersObjectLosesItsControls()
    {
        var shown = Play("Prototype", "*1");
        Assert.Contains("Main Camera hidden", shown);
        Assert.True(Player.GetComponent<NetworkPlayer>().isLocalPlayer);
        // A second player copy at x -40 stands for another player's object; after one step its
        // CharacterMovement must be off and GameController must list two players.
        var other = Object.Instantiate(NetworkManager.singleton.playerPrefab, new Vector3(-40, 1, 0), Quaternion.identity);
        Play(null, "*1");
        Assert.False(other.GetComponent<CharacterMovement>().enabled);
        Assert.Equal(2, GameController.Instance.players.Count);
        // The stub's Destroy takes effect at the end of the frame, so a step is needed before
        // players shrinks back to the local player.
        Object.Destroy(other);
        Play(null, "*1");
        Assert.Equal(new[] { Player }, GameController.Instance.players);
    }

    [Fact]
    public void WalkingMovesAtSpeedTurnsTheGraphicsAndPlaysFootsteps()
    {
        var shown = Play("Prototype", "*1", "d *120");
        // Expected x is -43 + 119 × 0.04 = -38.24: 0.04 per step over 119 of the 120 steps.
        Assert.Equal(-43 + 119 * 0.04, Player.transform.position.x, 3);
        Assert.True(GameObject.Find("Graphics").transform.forward.x > 0.99f);
        Assert.True(Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Walk"));
        Assert.Contains("sound step", shown);
    }

    [Fact]
    public void AFullBagHalvesTheSpeedAndAStunnedPlayerKeepsStill()
    {
        Play("Prototype", "*1");
        while (Controller.items.Count < Controller.maxItems) Controller.items.Add(Loot(1));
        Play(null, "d *101");
        // From -43, a full bag gives -41 after 101 steps: 100 steps at 0.02, half the walking step
        // of 0.04.
        Assert.Equal(-41, Player.transform.position.x, 3);
        Controller.curHitTime = 1;
        Play(null, "d *20");
        Assert.Equal(-41, Player.transform.position.x, 3);
    }

    [Fact]
    public void PlayerMovementMovesItsRigidbodyByTheAxes()
    {
        Play("mainmenu");
        var mover = new GameObject("Mover");
        mover.AddComponent<Rigidbody>().useGravity = false;
        mover.AddComponent<PlayerMovement>();
        Play(null, "d w *10");
        // Ten steps of d and w move the body 0.2 per step on x and z; gravity is off, so y stays
        // 0.
        Assert.Equal(new Vector3(2, 0, 2), mover.transform.position);
    }

    [Fact]
    public void PickingUpTakesTheItemGrowsTheBagAndRemovesTheLoot()
    {
        Play("Prototype", "*1");
        var loot = Drop(Player.transform.position);
        var shown = Play(null, "*1", "f");
        // Instantiate remaps only objects inside the copied tree, so the loot copy still points at
        // the prefab's own Item asset, which must be the bag's single item.
        Assert.Same(LootPrefabs[0].GetComponent<ItemHolder>().item, Assert.Single(Controller.items));
        // The stub's == treats a destroyed object as null, so this checks that the pickup
        // destroyed the loot.
        Assert.True(loot == null);
        Assert.True(Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Pickup"));
        Assert.Contains("sound pickup", shown);
        Assert.Contains("Inventory: Inventory | 1 / 10", shown);
    }

    [Fact]
    public void TheBagGrowsUpToMaxBagSizeAndAFullBagTakesNothing()
    {
        Play("Prototype", "*1");
        for (int i = 0; i < 3; i++)
        {
            Drop(Player.transform.position);
            Play(null, "*1", "f");
        }
        Assert.Equal(2f, GameObject.Find("Bag").transform.localScale.x);
        while (Controller.items.Count < Controller.maxItems) Controller.items.Add(Loot(1));
        var loot = Drop(Player.transform.position);
        var shown = Play(null, "*1", "f", "*1");
        Assert.Equal(Controller.maxItems, Controller.items.Count);
        Assert.True(loot != null);
        Assert.DoesNotContain("sound pickup", shown);
    }

    [Fact]
    public void DeliveringScoresTheCarriedItemsAndEmptiesTheBagAndAnEmptyBagScoresNothing()
    {
        Play("Prototype", "*1");
        // An empty bag at the delivery spot still plays the delivery sound but scores 0.
        Player.transform.position = new Vector3(-36, 1, -4);
        Assert.Contains("sound delivery", Play(null, "*1"));
        Assert.Equal(0, Controller.points);
        // Stepping away at -40 ends the contact, since the stub rebuilds its contact set every
        // step, so the return to -36 starts a new one.
        Player.transform.position = new Vector3(-40, 1, -4);
        Controller.items.AddRange(new[] { Loot(5), Loot(20) });
        Play(null, "*1");
        Player.transform.position = new Vector3(-36, 1, -4);
        var shown = Play(null, "*1");
        // The two carried items score 5 + 20 = 25.
        Assert.Equal(25, Controller.points);
        Assert.Empty(Controller.items);
        Assert.Contains("Points: Points: 25", shown);
    }

    [Fact]
    public void TheKatapultLaunchesWithMovementOffForFlyTimeOncePerCatapultTimer()
    {
        Play("Prototype", "*1");
        var body = Player.GetComponent<Rigidbody>();
        void Launch()
        {
            Player.transform.position = new Vector3(-32, 1, -4);
            body.velocity = Vector3.zero;
            Play(null, "*1", "f");
        }
        Launch();
        // AddForce with mass 1 adds force × 0.02, giving (0, 30, 10), and the same step's gravity
        // takes 9.81 × 0.02 = 0.1962 off y.
        Assert.Equal(new Vector3(0, 1500 * 0.02f - 9.81f * 0.02f, 500 * 0.02f), body.velocity);
        Assert.False(Player.GetComponent<CharacterMovement>().enabled);
        // A second launch at once is refused, so y, reset to zero, only loses gravity and stays
        // under 1.
        Launch();
        Assert.True(body.velocity.y < 1);
        // After 250 steps movement is back and a new launch again gives y near 30 − 0.1962, above
        // 29.
        Play(null, "*250");
        Assert.True(Player.GetComponent<CharacterMovement>().enabled);
        Launch();
        Assert.True(body.velocity.y > 29);
    }

    [Fact]
    public void FallingBelowMinusTenPutsThePlayerBackAtTheStart()
    {
        Play("Prototype", "*1", "a *200", "*100");
        Assert.Equal(new Vector3(-43, 1, -4), Player.transform.position);
    }

    [Fact]
    public void GethitUpEmptiesTheBagStunsThrowsUpAndShowsTheParticlesForStuntime()
    {
        Play("Prototype", "*1");
        Controller.items.Add(Loot(5));
        // Called directly between steps; its effects are checked after the next Play.
        Controller.GethitUp();
        var shown = Play(null, "*1");
        Assert.Empty(Controller.items);
        Assert.True(Controller.curHitTime > 4.9f);
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y > 19);
        Assert.Contains("sound hit", shown);
        Assert.Contains("HitParticles shown", shown);
        // After 160 more steps the hit particles must be hidden again.
        Assert.Contains("HitParticles hidden", Play(null, "*160"));
    }

    [Fact]
    public void TheGuardPatrolsChasesThePlayerItSeesAttacksAndPatrolsAgain()
    {
        Play("Prototype", "*1");
        var guard = GameObject.Find("Guard").GetComponent<Guard>();
        var agent = guard.GetComponent<NavMeshAgent>();
        Play(null, "*110");
        // After 110 steps the guard must be heading for patrol point 1.
        Assert.Equal(1, guard.curPoint);
        // This offset of (2, 0, -3) from the guard must put the player where the guard sees it
        // within one step.
        Player.transform.position = guard.transform.position + new Vector3(2, 0, -3);
        var shown = Play(null, "*1");
        Assert.Same(Player, guard.player);
        Assert.Equal(40, agent.speed);
        shown += Play(null, "*10");
        // Within these 11 steps the laugh, punch and hit sounds must come once each, in this
        // order.
        Assert.Equal(new[] { "sound laugh", "sound punch", "sound hit" }, Lines(shown, "sound"));
        Assert.Equal(5, agent.speed);
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y > 0);
    }

    [Fact]
    public void AStunnedPlayerIsNeitherChasedByTheGuardNorSetsOffTheAlarm()
    {
        Play("Prototype", "*1");
        // A curHitTime of 3 keeps the player stunned through both checks: beside the guard, then
        // at (-40, 1, 6), the spot that sets off the alarm in the next test.
        Controller.curHitTime = 3;
        Player.transform.position = new Vector3(-26, 1, 0);
        var shown = Play(null, "*2");
        Assert.Null(GameObject.Find("Guard").GetComponent<Guard>().player);
        Player.transform.position = new Vector3(-40, 1, 6);
        shown += Play(null, "*2");
        Assert.Empty(Lines(shown, "sound"));
        Assert.Null(GameObject.Find("Dog(Clone)"));
    }

    [Fact]
    public void TheAlarmSetsADogAtEachPointThatChasesAndAttacksThenEveryDogGoes()
    {
        Play("Prototype", "*1");
        Player.transform.position = new Vector3(-40, 1, 6);
        var shown = Play(null, "*1");
        Assert.Contains("sound siren", shown);
        // Two "Dog(Clone) shown" lines mean one alarm set out two dogs.
        Assert.Equal(2, Lines(shown, "Dog(Clone) shown").Length);
        shown = Play(null, "*300");
        Assert.Contains("sound hit", shown);
        Assert.Null(GameObject.Find("Dog(Clone)"));
    }

    [Fact]
    public void AfterASecondAlarmOneFinishedAttackLeavesNoDog()
    {
        Play("Prototype", "*1");
        // Standing on the alarm spot, leaving it and coming back gives two alarms; after 300 steps
        // no dog may be left.
        foreach (var z in new[] { 6, 0, 6 })
        {
            Player.transform.position = new Vector3(-40, 1, z);
            Play(null, "*1");
        }
        Play(null, "*300");
        Assert.Null(GameObject.Find("Dog(Clone)"));
    }

    [Fact]
    public void AHazardRunsItsLaneAndStunsThePlayerItHits()
    {
        Play("Prototype", "*1");
        // z -10 is a hazard's lane, as the next test shows.
        Player.transform.position = new Vector3(-43, 1, -10);
        Assert.Contains("sound hit", Play(null, "*300"));
        Assert.True(Controller.curHitTime > 0);
    }

    [Fact]
    public void AHazardFreesItsLaneAtAWall()
    {
        // By step 260 a hazard runs on z -10; 50 steps later it is gone, and within 200 more a new
        // one is on that lane.
        Play("Prototype", "*260");
        var hazard = GameObject.Find("Hazard(Clone)");
        Assert.Equal(-10, hazard.transform.position.z);
        Play(null, "*50");
        Assert.True(hazard == null);
        Play(null, "*200");
        Assert.Equal(-10, GameObject.Find("Hazard(Clone)").transform.position.z);
    }

    [Fact]
    public void LootSpawnsAtTheSpawnPointsDrawnByRarityUpToTheMaximum()
    {
        Play("Prototype");
        // With the second prefab's rarity set to 2, all loot spawned in 2050 steps must be Gold
        // copies at x -40.
        LootPrefabs[1].GetComponent<ItemHolder>().item.rarity = 2;
        Play(null, "*2050");
        var spawned = GameObject.FindGameObjectsWithTag("Item");
        Assert.NotEmpty(spawned);
        Assert.All(spawned, loot => Assert.Equal(("Gold(Clone)", -40f), (loot.name, loot.transform.position.x)));
        // A maxItemsToSpawn of 0, set by reflection, must stop further spawning even after the
        // rarity changes again.
        Field<NetworkSpawner>("maxItemsToSpawn").SetValue(ItemSpawner, 0);
        LootPrefabs[1].GetComponent<ItemHolder>().item.rarity = 0;
        Play(null, "*300");
        Assert.Equal(spawned.Length, GameObject.FindGameObjectsWithTag("Item").Length);
    }

    [Fact]
    public void AtTheRoundsEndMovementStopsAndTheEndScreenListsThePoints()
    {
        Play("Prototype", "*1");
        Controller.points = 7;
        // A play time of 0.1 must end the round within ten steps.
        GameController.Instance.curPlayTime = 0.1f;
        var shown = Play(null, "*10");
        Assert.Contains("Time: 0 Seconds", shown);
        Assert.Contains("Winner: Player(Clone): 7 | ", shown);
        Assert.Contains("EndScreen shown", shown);
        Assert.Contains("ItemSpawner hidden", shown);
        Assert.False(Player.GetComponent<CharacterMovement>().enabled);
        // Points changed after the end must print no new Winner line in the next step.
        Controller.points = 9;
        Assert.DoesNotContain("Winner", Play(null, "*1"));
    }

    [Fact]
    public void TheEndScreensMainMenuButtonGoesBackToTheMenu()
    {
        Play("Prototype", "*1");
        GameController.Instance.curPlayTime = 0;
        Assert.Contains("scene mainmenu", Play(null, "*1", "click MainMenu"));
    }

    [Fact]
    public void TheCameraOrbitsByMouseAtDistanceAndLooksAtThePlayer()
    {
        Play("Prototype", "*1", "mouse 45 10");
        var view = GameObject.Find("Camera").transform;
        var offset = view.position - Player.transform.position;
        // The camera must sit 10 units from the player at 20° above it: x ≈ -9.397, y ≈ 3.420, and
        // forward points back along the offset.
        Assert.Equal(-10 * Math.Cos(20 * Math.PI / 180), offset.x, 3);
        Assert.Equal(10 * Math.Sin(20 * Math.PI / 180), offset.y, 3);
        Assert.Equal(-offset / 10, view.forward);
    }

    [Fact]
    public void ThePitchStopsAtYAngleMaxAtFullMouseTravel()
    {
        // A mouse move of 100 must stop at a pitch of 40°: y = 10 × sin 40° ≈ 6.428.
        Play("Prototype", "*1", "mouse 0 100");
        var offset = GameObject.Find("Camera").transform.position - Player.transform.position;
        Assert.Equal(10 * Math.Sin(40 * Math.PI / 180), offset.y, 3);
    }

    [Fact]
    public void ThePlatformLoopsThroughItsPointsAtSpeed()
    {
        Play("Prototype", "*150");
        var platform = GameObject.Find("Platform").transform;
        Assert.Equal(new Vector3(-14, 3, -12), platform.position);
        Play(null, "*100");
        // 100 steps after reaching (-14, 3, -12) the platform must be at x -18.
        Assert.Equal(-18, platform.position.x, 3);
    }

    [Fact]
    public void TheTurretTurnsTowardItsTargetAtSpeed()
    {
        Play("Prototype", "*10");
        var forward = GameObject.Find("Turret").transform.forward;
        // cos(0.22) ≈ 0.976: the turret has turned 0.22 radians, toward negative x.
        Assert.Equal(Math.Cos(11 * 0.02), forward.z, 3);
        Assert.True(forward.x < 0);
    }

    [Fact]
    public void TheRunnerHeadsForTheClosestLootOrFollowsItsTarget()
    {
        Play("Prototype", "*1");
        // log holds only this call's error output, so this checks the first step alone.
        Assert.DoesNotContain("NullReferenceException", log.ToString());
        var runner = GameObject.Find("Runner").GetComponent<AIMove>();
        var near = Drop(new Vector3(-45, 1, 4));
        Drop(new Vector3(-45, 1, -8));
        Play(null, "*51");
        Assert.Same(near, runner.target);
        // The runner goes for the nearer drop, at z 4, and stands at z 3.5, half a unit short of
        // it.
        Assert.Equal(new Vector3(-45, 1, 3.5f), runner.transform.position);
        // Forcing moveToGoal toward the Katapult must carry the runner past x -43 in 50 steps.
        runner.aiState = AIState.moveToGoal;
        runner.target = GameObject.Find("Katapult");
        Play(null, "*50");
        Assert.True(runner.transform.position.x > -43);
    }

    [Fact]
    public void ToonLightDirectionSetsTheLightDirectionEachFrame()
    {
        Play("Prototype");
        var light = GameObject.Find("Directional Light").transform;
        light.rotation = Quaternion.Euler(20, 70, 0);
        Play(null, "*1");
        var direction = Shader.GetGlobalVector("_LightDir");
        // The stub keeps shader globals in a static table, so the vector set during the step can
        // be read back; its xyz must equal the light's backward direction.
        Assert.Equal(-light.forward, new Vector3(direction.x, direction.y, direction.z));
    }

    [Fact]
    public void PlayerHitEmptiesItsLoad()
    {
        // Built outside any scene; only the Player component's own Hit is run.
        var player = new GameObject("Player").AddComponent<Player>();
        player.curTrag = 4;
        player.Hit();
        Assert.Equal(0, player.curTrag);
    }

    [Fact]
    public void TheMenuButtonsChangeTheSceneOrQuit()
    {
        var shown = Play("mainmenu", "click Options", "click Back", "click Play");
        Assert.Equal(new[] { "scene mainmenu", "scene Options", "scene mainmenu", "scene Prototype" }, Lines(shown, "scene"));
        // The output must end with the quit line written after the click.
        Assert.EndsWith("quit" + Environment.NewLine, Play("mainmenu", "click Quit"));
    }

    [Fact]
    public void TheCreditsButtonShowsTheCreditsAndAClickHidesThem()
    {
        // A click on no named control, after the credits show, must hide them.
        var shown = Play("mainmenu", "click Credits", "click");
        Assert.Equal(new[] { "CreditsPanel shown", "CreditsPanel hidden" }, Lines(shown, "CreditsPanel"));
    }

    [Fact]
    public void HoveringPlayShowsItsLabelAndLeavingHidesIt()
    {
        var shown = Play("mainmenu", "hover Play", "leave Play");
        Assert.Equal(new[] { "PlayLabel shown", "PlayLabel hidden" }, Lines(shown, "PlayLabel"));
    }

    [Fact]
    public void TheMenusPlayHoverClickBackAndPlaySounds()
    {
        var shown = Play("mainmenu", "hover Options", "click Options", "click Back", "click Play");
        // Except drops the select lines and also repeated lines, since it yields distinct
        // elements, so this checks the order of each sound's first appearance.
        Assert.Equal(new[] { "sound hover", "sound click", "sound back", "sound play" }, Lines(shown, "sound").Except(new[] { "sound select" }));
    }

    [Fact]
    public void TheFullscreenToggleSwitchesFullscreen()
    {
        // Screen is static and outlives earlier tests, so fullscreen is set first for the toggle
        // to change it.
        Screen.fullScreen = true;
        Assert.Contains("fullscreen off", Play("Options", "set Fullscreen off"));
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void TheQualityDropdownSetsTheLevelAndPlaysItsSound()
    {
        QualitySettings.SetQualityLevel(0);
        Play("Options");
        // The whole output of this step must be exactly these two lines.
        Assert.Equal(new[] { "sound select", "quality 4" }, Play(null, "set Quality 4").Trim().Split(Environment.NewLine));
    }

    [Fact]
    public void TheResolutionDropdownListsTheModesSelectsTheCurrentOneAndKeepsFullscreen()
    {
        // With 1920 x 1080 windowed, the dropdown must select index 1 among the stub's three
        // modes, and picking 1280 x 720 must keep fullscreen off.
        Screen.SetResolution(1920, 1080, false);
        Play("Options");
        var dropdown = GameObject.Find("Resolution").GetComponent<TMP_Dropdown>();
        Assert.Equal(new[] { "1280 x 720", "1920 x 1080", "2560 x 1440" }, dropdown.options);
        Assert.Equal(1, dropdown.value);
        Assert.Contains("resolution 1280 x 720", Play(null, "set Resolution 0"));
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void TheVolumeSliderSetsTheMixersVolume()
    {
        Assert.Contains("mixer volume -30", Play("Options", "set Volume -30"));
    }
}
