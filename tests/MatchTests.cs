using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class MatchTests : GameTest
{
    readonly ITestOutputHelper output;
    public MatchTests(ITestOutputHelper output) { this.output = output; }

    void Errors()
    {
        foreach (var g in Engine.errors.GroupBy(e => e.Message + e.StackTrace)) output.WriteLine(g.Count() + "x " + g.First().Message + "\n" + string.Join("\n", (g.First().StackTrace ?? "").Split('\n').Take(3)));
        Engine.errors.Clear();
    }

    [Fact]
    public void Scratch()
    {
        StartGame();
        Player.Wait(1f);
        Blackboard.Instance.gameMode = Blackboard.GameMode.Friendly;
        Application.LoadLevel("Pre Match Loader Scene");
        Player.Wait(6f);
        Errors();
        var gm = Live<GameManager>(); var pc = Live<PlayerController>();
        output.WriteLine("state " + gm.matchState + " " + gm.gameState + " t=" + gm.timeLeft);
        Player.Press("Right", true);
        Player.Wait(0.2f);
        output.WriteLine("speed " + pc.speedVelocity + " state " + pc.playerState + " vel " + pc.GetComponent<Rigidbody2D>().velocity.x + " anim " + string.Join(",", pc.GetComponent<Animator>().triggers));
        Player.Press("Right", false);
        Player.Wait(0.1f);
        output.WriteLine("vel " + pc.GetComponent<Rigidbody2D>().velocity.x);
        Player.Touch("Ball", "Goal Right");
        output.WriteLine("after goal: " + gm.matchState + " " + gm.userScore + "-" + gm.cpuScore);
        Player.Wait(3f);
        output.WriteLine("after goal 3s: " + gm.matchState + " ball " + GameObject.Find("Ball").transform.position + GameObject.Find("Ball").GetComponent<Rigidbody2D>().velocity);
        output.WriteLine(Player.Show());
        Errors();
        var user = GameObject.Find("Player User"); var cpu = GameObject.Find("Player CPU");
        user.transform.position = new Vector3(0.5f, -1f, 0); cpu.transform.position = new Vector3(0.2f, -1f, 0);
        for (int i = 0; i < 12; i++) { Player.Wait(0.5f); output.WriteLine("t " + gm.timeLeft + " " + gm.matchState + " user x " + user.transform.position.x); }
        Errors();
        Player.Wait(70f);
        output.WriteLine("end: " + Application.loadedLevelName);
        output.WriteLine(Player.Show());
        Errors();
    }
}
