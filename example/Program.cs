// The game's start: loads the scene as pressing Play would and plays it from commands typed one a
// line: click NAME, pick NAME, wait SECONDS.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

YutScene scene = YutScene.Build();
// Every text starts as "" here. The first PrintChangedTexts call prints each text that already
// holds something, and later calls print only texts that differ from their last printed value.
Dictionary<Text, string> shown = scene.texts.ToDictionary(text => text, text => "");

void PrintChangedTexts()
{
    foreach (Text text in scene.texts)
    {
        if (shown[text] == text.text) continue;
        shown[text] = text.text;
        Console.WriteLine($"[{Time.time:0.00}s] {text.gameObject.name}: {text.text}");
    }
}

void Play(float seconds)
{
    scene.Run(seconds, PrintChangedTexts);
    // Once the game has quit, no board summary is printed, and the command loop below stops too.
    if (PlayerLoop.quit) return;
    Button roll = GameObject.Find("roll").GetComponent<Button>();
    Console.WriteLine("  roll" + (roll.interactable ? "" : " (off)"));
    foreach (GameObject dialog in scene.dialogs.Where(d => d.activeInHierarchy))
    {
        Console.WriteLine($"  {dialog.name}: " + string.Join(", ", scene.dialogButtons[dialog].Select(b => b.gameObject.name + (b.interactable ? "" : " (off)"))));
    }
    foreach (GameObject team in scene.teams)
    {
        TeamControl control = team.GetComponent<TeamControl>();
        // Only pieces active in the hierarchy are listed, each with its wayPointIndex and
        // howManyValue.
        IEnumerable<string> onBoard = control.players.Where(p => p.activeInHierarchy)
            .Select(p => $"{p.name} at {p.GetComponent<FollowThePath>().wayPointIndex} x{p.GetComponent<FollowThePath>().howManyValue}");
        Console.WriteLine($"  {team.name} ({control.leftPlayer} left): " + string.Join(", ", onBoard));
    }
}

// Five seconds are played before the first command is read.
Play(5);
string line;
while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
{
    // Runs of spaces give no empty words, so a blank line yields none and is skipped without an
    // echo or any play.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine("> " + line.Trim());
    float seconds = 5;
    if (words.Length == 2 && words[0] == "click")
    {
        if (!scene.Click(words[1])) Console.WriteLine($"can't click {words[1]}: not shown or not interactable");
    }
    else if (words.Length == 2 && words[0] == "pick")
    {
        if (!scene.Pick(words[1])) Console.WriteLine($"can't pick {words[1]}: not on the board");
    }
    else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float wait))
    {
        // A wait never plays less than the default five seconds: "wait 2" plays 5 and "wait 8"
        // plays 8.
        seconds = Math.Max(wait, seconds);
    }
    else
    {
        Console.WriteLine("commands: click NAME, pick NAME, wait SECONDS");
        // An unknown or malformed command prints the help and plays no time.
        continue;
    }
    Play(seconds);
}
// If input ends before the game does, nothing is printed here.
if (PlayerLoop.quit) Console.WriteLine("game over: " + scene.manager.whoWinsText.text);
