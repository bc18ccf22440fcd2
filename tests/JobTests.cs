using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// One test a job of the game, through the start's scenes and typed steps, then the rules the jobs rest on.
public class JobTests
{
    // Loads a scene from the start (none: stays in the current one), plays the steps and returns what the screen showed.
    static string Play(string scene, params string[] steps)
    {
        var screen = new StringWriter();
        Console.SetOut(screen);
        Console.SetError(TextWriter.Null);
        if (scene != null) Program.Start(scene);
        foreach (var step in steps) Program.Step(step);
        return screen.ToString();
    }

    static GameObject Player => GameObject.Find("Player(Clone)");

    static Item Loot(int value)
    {
        var item = ScriptableObject.CreateInstance<Item>();
        item.value = value;
        return item;
    }

    [Fact]
    public void DeliverZoneScoresTheCarriedItemsAndEmptiesTheBag()
    {
        Play("Prototype");
        var player = Player.GetComponent<PlayerController>();
        player.items.AddRange(new[] { Loot(5), Loot(20) });
        Player.transform.position = new Vector3(-36, 1, -4);
        var screen = Play(null, "*1");
        Assert.Equal(25, player.points);
        Assert.Empty(player.items);
        Assert.Contains("sound delivery", screen);
        Assert.Contains("Points: Points: 25", screen);
    }
}
