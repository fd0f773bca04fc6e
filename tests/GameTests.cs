/*
 * Drives a freshly built YutScene only through its Click, Pick and Run calls, then reads texts,
 * dialogs, buttons and piece positions to check each rule. Each test gets its own scene from the
 * constructor, which also plays one second. The helpers build on each other. Throw clicks roll,
 * waits, sets every stick's randResult, reads the result name and plays on until the piece dialog
 * is asked for. Enter and MoveOnBoard add Throw's follow-up: a new piece, or a chosen piece moved
 * by Pick. The fixed waits in these helpers set when each state is read, so the asserts rely on
 * them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the game through the scene that example/ builds, one job a test; a throw's result is set
/// on the sticks' faces after they are thrown and before they land.
/// </summary>
public class GameTests
{
    YutScene scene;

    public GameTests()
    {
        Load();
    }

    // Loads a fresh scene and plays its first second, before anything is pressed.
    void Load()
    {
        scene = YutScene.Build();
        Run(1);
    }

    void Run(float seconds)
    {
        scene.Run(seconds, null);
    }

    /// <summary>
    /// Throws -1 (back-do) to 5 (mo) and returns the name shown once the sticks land; returns when
    /// the piece dialog has been asked for.
    /// </summary>
    string Throw(int steps)
    {
        Assert.True(scene.Click("roll"));
        Run(1.1f);
        for (int i = 1; i <= 4; i++)
        {
            // Back-do raises only stick 1 and mo raises none. Any other count raises the last
            // `steps` sticks: for 2, sticks 3 and 4 get 2 and sticks 1 and 2 get 1.
            bool up = steps == -1 ? i == 1 : steps != 5 && i > 4 - steps;
            GameObject.Find("uck" + i).GetComponent<UckMove>().randResult = up ? 2 : 1;
        }
        Run(2.5f);
        // The name is read 3.6 seconds after the click (1.1 plus 2.5), then 1.5 more seconds pass
        // before the piece dialog is expected.
        string name = Shown("yutResult");
        Run(1.5f);
        return name;
    }

    void Enter(int steps)
    {
        Throw(steps);
        // who_button_2 brings a new piece onto the board with the throw, as
        // NewPieceMovesTheThrowAndTurnsGoRound checks.
        Click("who_button_2");
    }

    void MoveOnBoard(int steps, string piece)
    {
        Throw(steps);
        Assert.True(scene.Click("who_button_1"));
        // Pick comes right after who_button_1 with no time played between, and the five seconds
        // after it let the piece finish its move.
        Assert.True(scene.Pick(piece));
        Run(5);
    }

    void Click(string button)
    {
        Assert.True(scene.Click(button));
        Run(5);
    }

    // Teams with no piece on the board pass their turn on a back-do.
    void OthersPass()
    {
        // The other three of the four teams each pass, so soju throws next.
        for (int i = 0; i < 3; i++) Throw(-1);
    }

    string Shown(string text)
    {
        return GameObject.Find(text).GetComponent<Text>().text;
    }

    GameObject Piece(string name)
    {
        // First throws if no team has a piece of that name.
        return scene.teams.SelectMany(team => team.GetComponent<TeamControl>().players).First(piece => piece.name == name);
    }

    int At(string piece)
    {
        return Piece(piece).GetComponent<FollowThePath>().wayPointIndex;
    }

    bool Open(string dialog)
    {
        return scene.dialogs.First(d => d.name == dialog).activeInHierarchy;
    }

    bool Interactable(string button)
    {
        return GameObject.Find(button).GetComponent<Button>().interactable;
    }

    [Fact]
    public void StartsWithSojusOneThrowAndAnEmptyBoard()
    {
        Assert.Equal("소주 팀 차례!", scene.manager.whosTurn.text);
        Assert.Equal("남은기회 : 1번", Shown("plusChance"));
        Assert.DoesNotContain(scene.dialogs, dialog => dialog.activeInHierarchy);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
    }

    [Fact]
    public void ThrowNamesItsResultGivesYutAndMoAnotherAndAsksWhatMoves()
    {
        string[] names = { "도", "개", "걸", "윷", "모" };
        for (int steps = 1; steps <= 5; steps++)
        {
            Load();
            // Steps index the names from 1: a throw of 1 must show "도" and a throw of 5 "모".
            Assert.Equal(names[steps - 1], Throw(steps));
            // Only yut and mo (4 and 5) leave one more throw. Every other result leaves none.
            Assert.Equal(steps >= 4 ? "남은기회 : 1번" : "남은기회 : 0번", Shown("plusChance"));
            Assert.True(Open("Who_Dialog"));
            // With no piece on the board, only the new-piece button is on.
            Assert.False(Interactable("who_button_1"));
            Assert.True(Interactable("who_button_2"));
        }

        Click("who_button_2");
        // Once soju has a piece out, a back-do can only move it, so the buttons swap.
        Assert.Equal("빽도", Throw(-1));
        Assert.True(Interactable("who_button_1"));
        Assert.False(Interactable("who_button_2"));

        Load();
        Throw(-1);
        Run(1);
        // A back-do with an empty board asks nothing and hands the turn to the next team.
        Assert.False(Open("Who_Dialog"));
        Assert.Equal("맥주 팀 차례!", scene.manager.whosTurn.text);

        // At 30 frames a second the sticks still land before the piece dialog is asked for.
        scene = YutScene.Build();
        PlayerLoop.framesPerSecond = 30;
        Run(1);
        Assert.Equal("걸", Throw(3));
    }

    [Fact]
    public void NewPieceMovesTheThrowAndTurnsGoRound()
    {
        Enter(1);
        Assert.Equal("맥주 팀 차례!", scene.manager.whosTurn.text);
        Enter(2);
        Assert.Equal("양주 팀 차례!", scene.manager.whosTurn.text);
        Enter(3);
        Assert.Equal("칵테일 팀 차례!", scene.manager.whosTurn.text);
        Throw(-1);
        Run(1);
        Assert.Equal("소주 팀 차례!", scene.manager.whosTurn.text);
        // Each team's first piece sits on the waypoint equal to its throw: 1, 2 and 3.
        Assert.Equal(new[] { 1, 2, 3 }, new[] { At("soju1"), At("beer1"), At("whiskey1") });
    }

    [Fact]
    public void ExistingPieceMovesOnlyWhenItsOwnTeamPicksIt()
    {
        Enter(1);
        Enter(4);
        Throw(1);
        Click("who_button_1");
        // Soju's piece is picked on beer's turn, so it stays at 1 while beer1 waits. Picking beer1
        // then moves it from 4 to 5.
        Assert.True(scene.Pick("soju1"));
        Run(5);
        Assert.Equal(new[] { 1, 4 }, new[] { At("soju1"), At("beer1") });
        Assert.True(scene.Pick("beer1"));
        Run(5);
        Assert.Equal(new[] { 1, 5 }, new[] { At("soju1"), At("beer1") });
    }

    [Fact]
    public void CornersAskTheWayButtonOneTakesTheDiagonalButtonTwoGoesStraight()
    {
        Enter(5);
        MoveOnBoard(3, "soju1");
        Assert.True(Open("Move_Dialog"));
        Click("move_button_1");
        // soju1 starts this move from waypoint 5, where it entered with a mo, and the diagonal
        // takes it to 22.
        Assert.Equal(22, At("soju1"));
        OthersPass();

        // soju2 enters after the move dialog first opened.
        Enter(5);
        MoveOnBoard(5, "soju2");
        Click("move_button_2");
        // Going straight from 5 with a mo reaches 10.
        Assert.Equal(10, At("soju2"));
        MoveOnBoard(1, "soju1");
        Click("move_button_1");
        Assert.Equal(28, At("soju1"));
        OthersPass();

        MoveOnBoard(3, "soju2");
        Click("move_button_1");
        Assert.Equal(27, At("soju2"));
        OthersPass();

        MoveOnBoard(1, "soju2");
        Click("move_button_1");
        Assert.Equal(23, At("soju2"));
        Assert.False(Open("Move_Dialog"));
    }

    [Fact]
    public void BackDoStepsBackEveryTime()
    {
        Enter(5);
        MoveOnBoard(1, "soju1");
        Click("move_button_1");
        Enter(1);
        Enter(5);
        MoveOnBoard(5, "whiskey1");
        Click("move_button_2");
        MoveOnBoard(1, "whiskey1");
        Click("move_button_1");
        Throw(-1);
        // A back-do from here moves soju1 from 20 to 5, wraps beer1 from 1 to 30 and takes
        // whiskey1 from 25 to 10. A further back-do takes 5 to 4.
        Assert.Equal(new[] { 20, 1, 25 }, new[] { At("soju1"), At("beer1"), At("whiskey1") });

        MoveOnBoard(-1, "soju1");
        MoveOnBoard(-1, "beer1");
        MoveOnBoard(-1, "whiskey1");
        Throw(-1);
        Assert.Equal(new[] { 5, 30, 10 }, new[] { At("soju1"), At("beer1"), At("whiskey1") });

        MoveOnBoard(-1, "soju1");
        Assert.Equal(4, At("soju1"));
    }

    [Fact]
    public void CatchSendsAWholeStackOffForAThrowEachAndReleaseLeavesIt()
    {
        Enter(4);
        Enter(4);
        Click("stack");
        // soju1 and soju2 are stacked on 4, so the back-do moves the stack to 3.
        MoveOnBoard(-1, "soju2");
        Enter(1);
        Enter(1);
        Assert.True(Open("Catch_Dialog"));
        Click("release");
        Assert.False(Open("Catch_Dialog"));
        // beer1 and whiskey1 both entered at 1. Releasing leaves both pieces there and the turn
        // passes on.
        Assert.Equal(new[] { 1, 1 }, new[] { At("beer1"), At("whiskey1") });
        Assert.Equal("칵테일 팀 차례!", scene.manager.whosTurn.text);

        // A back-do lands on the stack.
        Enter(4);
        // cocktail1 enters at 4 and its back-do lands on the soju stack at 3.
        MoveOnBoard(-1, "cocktail1");
        Assert.True(Open("Catch_Dialog"));
        Click("catch");
        Assert.False(Open("Catch_Dialog"));
        Assert.False(Piece("soju2").activeInHierarchy);
        Assert.Equal(1, Piece("soju2").GetComponent<FollowThePath>().howManyValue);
        // Both caught pieces go off the board, so soju has 3 pieces not yet started, and the
        // carried count drops back to 1.
        Assert.Equal(3, scene.teams[0].GetComponent<TeamControl>().noStartPlayer);
        Assert.Equal("남은기회 : 2번", Shown("plusChance"));
        Assert.Equal("칵테일 팀 차례!", scene.manager.whosTurn.text);

        // After a release, the team whose piece came later to the shared spot can still pick it.
        Load();
        Enter(1);
        Enter(1);
        Click("release");
        Throw(-1);
        Throw(-1);
        Enter(2);
        MoveOnBoard(1, "beer1");
        // beer1 still moves from 1 to 2 although whiskey1 came to that spot after it.
        Assert.Equal(2, At("beer1"));
    }

    [Fact]
    public void StackCarriesItsPiecesAndSeparateLeavesThem()
    {
        Enter(4);
        Enter(4);
        Assert.True(Open("Overlap_Dialog"));
        Click("separate");
        Assert.False(Open("Overlap_Dialog"));
        Assert.Equal(new[] { 4, 4 }, new[] { At("soju1"), At("soju2") });

        Enter(4);
        Click("stack");
        TeamControl soju = scene.teams[0].GetComponent<TeamControl>();
        // With soju1, soju2 and soju3 stacked, soju3 shows playerSprites[2], matching the
        // howManyValue of 3 it keeps after moving.
        Assert.Same(soju.playerSprites[2], Piece("soju3").GetComponent<SpriteRenderer>().sprite);
        MoveOnBoard(1, "soju3");
        Assert.Equal(5, At("soju3"));
        Assert.Equal(3, Piece("soju3").GetComponent<FollowThePath>().howManyValue);
        // The carried pieces are no longer found by tag, so soju3 is the one piece on the board.
        Assert.Equal(new[] { "soju3" }, GameObject.FindGameObjectsWithTag("Player").Select(piece => piece.name));
    }

    [Fact]
    public void PassingHomeCountsTheStackAndTheLastHomeWins()
    {
        TeamControl soju = scene.teams[0].GetComponent<TeamControl>();
        Enter(5);
        MoveOnBoard(5, "soju1");
        Click("move_button_2");
        MoveOnBoard(5, "soju1");
        Click("move_button_1");
        Assert.Equal(29, At("soju1"));
        MoveOnBoard(5, "soju1");
        // The piece's path runs 5, then 10, then 29, and the next mo passes home.
        Assert.Equal(2, soju.leftPlayer);

        Enter(5);
        Enter(5);
        Click("stack");
        MoveOnBoard(5, "soju3");
        Click("move_button_2");
        MoveOnBoard(5, "soju3");
        Click("move_button_1");
        MoveOnBoard(2, "soju3");
        // The stack of soju2 and soju3 passing home counts both pieces, so leftPlayer falls to 0
        // and soju wins.
        Assert.Equal(0, soju.leftPlayer);
        Assert.Equal("소주 팀 승리!", scene.manager.whoWinsText.text);
        Assert.True(GameControl.gameOver);
        Assert.True(PlayerLoop.quit);
    }
}
