// Does Unity's part for the game: builds the objects that the game's scene holds, with the names,
// tags and fields that the scripts use, and plays it as a mouse would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class YutScene
{
    // Waypoints are 1 apart on the sides; 7 units a second is no exact divisor of any spacing, so a
    // piece's last step onto a waypoint is the one that MoveTowards snaps.
    public const float moveSpeed = 7f;
    public static readonly string[] teamNames = { "Soju", "Beer", "Whiskey", "Cocktail" };

    public GameControl manager;
    public readonly List<GameObject> teams = new List<GameObject>();
    public readonly List<GameObject> dialogs = new List<GameObject>();
    public readonly List<Text> texts = new List<Text>();
    public readonly Dictionary<string, Action> clicks = new Dictionary<string, Action>();
    public readonly Dictionary<GameObject, List<Button>> dialogButtons = new Dictionary<GameObject, List<Button>>();
    /// <summary>
    /// Every non-const static field in the game's assembly, public or private, with the value it
    /// held on the first Build, before any scene had run; later builds reuse this same dictionary.
    /// </summary>
    static Dictionary<FieldInfo, object> startValues;

    /// <summary>
    /// Loads the scene afresh, with the static values that the first load found, as a new Play
    /// starts from.
    /// </summary>
    public static YutScene Build()
    {
        // Reset runs first so that no objects, coroutines or invokes from an earlier scene are
        // still live in the new one.
        PlayerLoop.Reset();
        // Values are captured only on the first call; literal fields are skipped because a const
        // cannot be set through reflection.
        startValues = startValues ?? typeof(GameControl).Assembly.GetTypes()
            .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(field => !field.IsLiteral).ToDictionary(field => field, field => field.GetValue(null));
        // Restoring before Load means statics that a previous game changed, such as
        // GameControl.yutSideThrown, begin again from their first-load values.
        foreach (KeyValuePair<FieldInfo, object> start in startValues) start.Key.SetValue(null, start.Value);
        YutScene scene = new YutScene();
        scene.Load();
        return scene;
    }

    void Load()
    {
        GameObject camera = new GameObject("Main Camera");
        // Camera.main finds the camera by this tag. Pick assumes this camera sits at x and y zero,
        // so the screen centre maps to the world origin.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);

        // No Step has run yet, so no Awake or Start has been called. GameControl and the other
        // scripts first run with these fields already set.
        manager = new GameObject("GameManager").AddComponent<GameControl>();
        manager.whosTurn = NewText("whosTurn", null);
        manager.whoWinsText = NewText("whoWins", null);

        GameObject roll = new GameObject("roll");
        roll.AddComponent<Button>();
        // The roll button is not made by NewButton, so it is in no dialog's button list. Its
        // handler is registered under "roll" by hand.
        clicks["roll"] = roll.AddComponent<rollButton>().PushButton;
        for (int i = 1; i <= 4; i++)
        {
            // Four objects, "uck1" to "uck4", each starting with Land set to true.
            GameObject uck = new GameObject("uck" + i);
            uck.AddComponent<Animator>();
            uck.AddComponent<UckMove>().Land = true;
            uck.transform.position = new Vector3(0, 0, 3);
        }
        Text result = NewText("yutResult", null);
        result.gameObject.AddComponent<TextChange>().ScriptTxt = result;
        Text chance = NewText("plusChance", null);
        TextChange chanceChange = chance.gameObject.AddComponent<TextChange>();
        // One Text serves as both ChanceTxt and ScriptTxt, so writes through either field change
        // the same label.
        chanceChange.ChanceTxt = chance;
        chanceChange.ScriptTxt = chance;

        GameObject who = NewDialog("Who_Dialog");
        WhoButton whoButton = who.AddComponent<WhoButton>();
        whoButton.manager = manager;
        NewButton(who, "who_button_1", whoButton.button_exist_clicked);
        NewButton(who, "who_button_2", whoButton.button_new_clicked);

        manager.Move_dialog = NewDialog("Move_Dialog");
        PathFindButton pathFind = manager.Move_dialog.AddComponent<PathFindButton>();
        // Each move button's label Text sits on the button object itself. FollowThePath writes the
        // arrow choices into these labels through manager.button_1_text and button_2_text.
        manager.button_1_text = NewButton(manager.Move_dialog, "move_button_1", pathFind.button_1_clicked).gameObject.AddComponent<Text>();
        manager.button_2_text = NewButton(manager.Move_dialog, "move_button_2", pathFind.button_2_clicked).gameObject.AddComponent<Text>();
        // The labels are added to texts by hand because they are not made by NewText.
        texts.Add(manager.button_1_text);
        texts.Add(manager.button_2_text);

        manager.Catch_diaglog = NewDialog("Catch_Dialog");
        CatchButton catchButton = manager.Catch_diaglog.AddComponent<CatchButton>();
        catchButton.manager = manager;
        manager.Catch_dialog_who = NewText("catch_who", manager.Catch_diaglog);
        NewButton(manager.Catch_diaglog, "catch", catchButton.button_catch_clicked);
        NewButton(manager.Catch_diaglog, "release", catchButton.button_release_clicked);

        manager.Overlap_dialog = NewDialog("Overlap_Dialog");
        OverlapButton overlapButton = manager.Overlap_dialog.AddComponent<OverlapButton>();
        overlapButton.manager = manager;
        NewButton(manager.Overlap_dialog, "stack", overlapButton.button_overlap_clicked);
        NewButton(manager.Overlap_dialog, "separate", overlapButton.button_seperate_clicked);

        manager.Penalty_dialog = NewDialog("Penalty_Dialog");
        OkButton okButton = manager.Penalty_dialog.AddComponent<OkButton>();
        okButton.manager = manager;
        NewButton(manager.Penalty_dialog, "ok", okButton.penalty_button_clicked);

        // Every piece of every team shares this one array, so a wayPointIndex means the same spot
        // for all pieces.
        Transform[] waypoints = NewBoard();
        foreach (string teamName in teamNames)
        {
            GameObject team = new GameObject(teamName + "_team");
            team.tag = "Team";
            TeamControl control = team.AddComponent<TeamControl>();
            control.left_player_text = NewText(teamName + "_left", null);
            control.left_player_text.text = "3";
            control.playerSprites = new Sprite[] { new Sprite(), new Sprite(), new Sprite() };
            control.players = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject piece = new GameObject(teamName.ToLower() + (i + 1));
                piece.tag = "Player";
                // Parenting the piece to its team lets FollowThePath reach TeamControl through
                // transform.parent. It also separates enemies from teammates by comparing parents.
                piece.transform.parent = team.transform;
                FollowThePath path = piece.AddComponent<FollowThePath>();
                path.waypoints = waypoints;
                path.manager = manager;
                path.moveSpeed = moveSpeed;
                piece.AddComponent<SpriteRenderer>().sprite = control.playerSprites[0];
                // The closest waypoints are 1 unit apart, and diagonal neighbours are about 1.18
                // apart. A radius of 0.4 therefore keeps circles on neighbouring spots from
                // overlapping, so a click hits only pieces on one spot.
                piece.AddComponent<Collider2D>().radius = 0.4f;
                control.players[i] = piece;
            }
            teams.Add(team);
        }
    }

    /// <summary>
    /// The outer ring runs counter-clockwise from the start corner 0 (bottom right) through the
    /// corners 5, 10 and 15 to 19, then 30, home, on the start corner's spot; the diagonals run from
    /// corner 5 through 20, 21, the centre 22, 23 and 24 to corner 15, and from corner 10 through
    /// 25, 26, the centre 27, 28 and 29 to 30.
    /// </summary>
    static Transform[] NewBoard()
    {
        Vector3[] spots = new Vector3[31];
        for (int i = 0; i < 5; i++)
        {
            spots[i] = new Vector3(2.5f, -2.5f + i, 0);
            spots[5 + i] = new Vector3(2.5f - i, 2.5f, 0);
            spots[10 + i] = new Vector3(-2.5f, 2.5f - i, 0);
            spots[15 + i] = new Vector3(-2.5f + i, -2.5f, 0);
        }
        // Home has its own index, 30, but shares the start corner's position.
        spots[30] = spots[0];
        // Indices 22 and 27 are one centre point reached from the two diagonals.
        spots[22] = spots[27] = Vector3.zero;
        for (int i = 1; i <= 2; i++)
        {
            // For example, with i = 1, spots[21] is (2.5, 2.5) / 3 ≈ (0.83, 0.83). With i = 2,
            // spots[20] is ≈ (1.67, 1.67), which puts 20 next to corner 5 and 21 next to the
            // centre.
            spots[22 - i] = spots[5] * (i / 3f);
            spots[22 + i] = spots[15] * (i / 3f);
            spots[27 - i] = spots[10] * (i / 3f);
            spots[27 + i] = spots[30] * (i / 3f);
        }
        Transform[] waypoints = new Transform[31];
        for (int i = 0; i < 31; i++)
        {
            // Waypoints are plain named objects with no collider, so a ray never hits them.
            waypoints[i] = new GameObject("waypoint" + i).transform;
            waypoints[i].position = spots[i];
        }
        return waypoints;
    }

    GameObject NewDialog(string name)
    {
        GameObject dialog = new GameObject(name);
        dialogs.Add(dialog);
        // NewButton looks up this list, so a dialog must be made here before any button is added
        // to it; otherwise the lookup throws KeyNotFoundException.
        dialogButtons[dialog] = new List<Button>();
        return dialog;
    }

    Button NewButton(GameObject dialog, string name, Action click)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = dialog.transform;
        // Button names key the clicks dictionary, so a name used twice replaces the earlier
        // handler.
        clicks[name] = click;
        Button button = go.AddComponent<Button>();
        dialogButtons[dialog].Add(button);
        return button;
    }

    Text NewText(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        Text text = go.AddComponent<Text>();
        texts.Add(text);
        return text;
    }

    /// <summary>
    /// Presses a button as a mouse click would, only while it is shown and interactable.
    /// </summary>
    public bool Click(string name)
    {
        GameObject go = GameObject.Find(name);
        Button button = go == null ? null : go.GetComponent<Button>();
        // The click is refused, and false is returned, when there is no such object, it has no
        // Button, the Button is not interactable, or no handler is registered under the name.
        if (button == null || !button.interactable || !clicks.ContainsKey(name)) return false;
        // PlayerLoop.Run catches and logs any exception from the handler, so Click still returns
        // true when the handler fails.
        PlayerLoop.Run(clicks[name]);
        return true;
    }

    /// <summary>
    /// A mouse click on a piece's position on the screen, seen by the next frame.
    /// </summary>
    public bool Pick(string name)
    {
        GameObject piece = GameObject.Find(name);
        // Only objects tagged Player can be picked, so waypoints and other names give false.
        if (piece == null || piece.tag != "Player") return false;
        Camera camera = Camera.main;
        // With the camera's 600-pixel height and orthographicSize 5, this is 60 pixels per world
        // unit.
        float pixelsPerUnit = camera.pixelHeight / (2f * camera.orthographicSize);
        Vector3 at = piece.transform.position;
        Vector3 eye = camera.transform.position;
        // For example, a piece at (2.5, -2.5) gives the screen point (400 + 150, 300 - 150) =
        // (550, 150). ScreenToWorldPoint maps that back to (2.5, -2.5). Only the press is queued;
        // FollowThePath.Update reads it during the next Step, which clears it afterwards.
        Input.Click(new Vector3(camera.pixelWidth / 2f + (at.x - eye.x) * pixelsPerUnit, camera.pixelHeight / 2f + (at.y - eye.y) * pixelsPerUnit, 0));
        return true;
    }

    /// <summary>
    /// Runs the player loop for some game seconds, or until the game quits.
    /// </summary>
    public void Run(float seconds, Action afterFrame)
    {
        // The frame count is seconds times framesPerSecond; for example, 2 s at 60 fps gives 120
        // frames, and 0.5 s gives 30. The loop ends early once Application.Quit has set
        // PlayerLoop.quit.
        for (int frame = 0; frame < seconds * PlayerLoop.framesPerSecond && !PlayerLoop.quit; frame++)
        {
            PlayerLoop.Step();
            // afterFrame is optional. It runs after the whole frame, so it sees the state after
            // Update, invokes and coroutines.
            afterFrame?.Invoke();
        }
    }
}
