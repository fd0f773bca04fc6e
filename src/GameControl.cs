/*
 * Holds the game-wide state and drives turns for four teams. yutSideThrown stores the latest
 * throw, which pieces read as their step count. Each frame, Update finds the first team whose
 * counted steps reached the throw with no dialog pending and asks rollButton.IfOneMoreMove whether
 * it moves again. It then either keeps the turn or passes it on in the fixed order soju, beer,
 * whiskey, cocktail, and resets the team's count. Each piece's current waypoint becomes its new
 * start. Update then ends the game once any team has no pieces left, and MoveTeam enables one team
 * to move.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{

    /// <summary>
    /// Latest throw as a step count; pieces handle -1 as one step back, and the end tests use its
    /// absolute value.
    /// </summary>
    public static int yutSideThrown = -2;
    public static int yut_count = 0; //윷을 던진 총 횟수

    public static int temp_result = 0;
    public static bool gameOver = false;

    public Text whoWinsText;
    public Text whosTurn;
    public GameObject Move_dialog;
    public GameObject Penalty_dialog;
    public GameObject Overlap_dialog;
    public GameObject Catch_diaglog;

    /// <summary>
    /// These fields are static so the static MoveTeam can reach the dialog and the teams.
    /// </summary>
    public static GameObject Who_dialog;
    public static GameObject soju_team;
    public static GameObject beer_team;
    public static GameObject whiskey_team;
    public static GameObject cocktail_team;

    public Text button_1_text;
    public Text button_2_text;

    public int penaltyBlockIndex;

    public Button roll_btn;
    public Text Catch_dialog_who;



    private TextChange plusChanceText;



    void Awake()
    {
        // Found in Awake while still active, since GameObject.Find skips inactive objects; it is
        // hidden right after.
        Who_dialog = GameObject.Find("Who_Dialog");

        Move_dialog.SetActive(false);
        Penalty_dialog.SetActive(false);
        Overlap_dialog.SetActive(false);
        Who_dialog.SetActive(false);
        Catch_diaglog.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Teams are looked up by fixed scene names, and Update and MoveTeam use them without null
        // checks, so these objects have to exist.
        soju_team = GameObject.Find("Soju_team");
        beer_team = GameObject.Find("Beer_team");
        whiskey_team = GameObject.Find("Whiskey_team");
        cocktail_team = GameObject.Find("Cocktail_team");


        roll_btn = GameObject.Find("roll").GetComponent<Button>();

        whoWinsText.text = "";
        plusChanceText = GameObject.Find("plusChance").GetComponent<TextChange>();

        whosTurn.text = "소주 팀 차례!";
    }

    // Update is called once per frame
    void Update()
    {
        plusChanceText.ChanceTextSet();
        // A team's turn is done when its count reaches |throw|, a step has been made, no catch or
        // overlap dialog is open, and the position check has run. Only the first matching team in
        // this chain is handled per frame.
        if (soju_team.GetComponent<TeamControl>().howManyMove >= abs(yutSideThrown) && soju_team.GetComponent<TeamControl>().isReallyMove == true
            && soju_team.GetComponent<TeamControl>().isCatchDialog == false && soju_team.GetComponent<TeamControl>().isOverlapDialog == false
            && soju_team.GetComponent<TeamControl>().isDialogCheckAll == true)
        {
            // IfOneMoreMove runs before oneMoreChance is read, and the branch below depends on the
            // value it leaves. With no chance left, the turn text moves on, the next team gets one
            // chance, and this team may no longer move.
            roll_btn.GetComponent<rollButton>().IfOneMoreMove();
            Debug.Log("soju YutSideThrown : " + yutSideThrown.ToString());
            Debug.Log("soju chance : " + rollButton.oneMoreChance.ToString());
            if (rollButton.oneMoreChance > 0) whosTurn.text = "소주 팀 차례!";
            else
            {
                whosTurn.text = "맥주 팀 차례!";
                rollButton.oneMoreChance = 1;
                soju_team.GetComponent<TeamControl>().TeamMoveAllowed = false;
            }
            // Clearing the count here and isDialogCheckAll below keeps this block from firing
            // again on the next frame.
            soju_team.GetComponent<TeamControl>().howManyMove = 0;
            // Reads the first three entries of players. Each piece's current waypoint becomes the
            // start for the next throw's branch and back-step rules, and its back-step flag is
            // re-armed.
            for (int idx = 0; idx < 3; idx++)
            {
                GameObject player = soju_team.GetComponent<TeamControl>().players[idx];
                Debug.Log(idx.ToString() + " : " + player.GetComponent<FollowThePath>().startPointIndex.ToString());
                player.GetComponent<FollowThePath>().startPointIndex = player.GetComponent<FollowThePath>().wayPointIndex;
                player.GetComponent<FollowThePath>().isBackdoMove = false;
            }

            // nowMovePlayer is null until a piece has been clicked; the mover is stopped and its
            // isEnd cleared so its Update doesn't repeat the position check.
            if (soju_team.GetComponent<TeamControl>().nowMovePlayer != null)
            {
                soju_team.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().moveAllowed = false;
                soju_team.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().isEnd = false;
            }
            soju_team.GetComponent<TeamControl>().isDialogCheckAll = false;
        }

        else if (beer_team.GetComponent<TeamControl>().howManyMove >= abs(yutSideThrown) && beer_team.GetComponent<TeamControl>().isReallyMove == true
            && beer_team.GetComponent<TeamControl>().isCatchDialog == false && beer_team.GetComponent<TeamControl>().isOverlapDialog == false
            && beer_team.GetComponent<TeamControl>().isDialogCheckAll == true)
        {
            // Same steps as for the soju team, with the turn passing to the next team in order.
            roll_btn.GetComponent<rollButton>().IfOneMoreMove();
            Debug.Log("beer YutSideThrown : " + yutSideThrown.ToString());
            Debug.Log("beer chance : " + rollButton.oneMoreChance.ToString());
            if (rollButton.oneMoreChance > 0) whosTurn.text = "맥주 팀 차례!";
            else
            {
                whosTurn.text = "양주 팀 차례!";
                rollButton.oneMoreChance = 1;
                beer_team.GetComponent<TeamControl>().TeamMoveAllowed = false;
            }
            beer_team.GetComponent<TeamControl>().howManyMove = 0;
            for (int idx = 0; idx < 3; idx++)
            {
                GameObject player = beer_team.GetComponent<TeamControl>().players[idx];
                Debug.Log(idx.ToString() + " : " + player.GetComponent<FollowThePath>().startPointIndex.ToString());
                player.GetComponent<FollowThePath>().startPointIndex = player.GetComponent<FollowThePath>().wayPointIndex;
                player.GetComponent<FollowThePath>().isBackdoMove = false;
            }

            if (beer_team.GetComponent<TeamControl>().nowMovePlayer != null)
            {
                beer_team.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().moveAllowed = false;
                beer_team.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().isEnd = false;
            }
            beer_team.GetComponent<TeamControl>().isDialogCheckAll = false;
        }

        else if (whiskey_team.GetComponent<TeamControl>().howManyMove >= abs(yutSideThrown) && whiskey_team.GetComponent<TeamControl>().isReallyMove == true
            && whiskey_team.GetComponent<TeamControl>().isCatchDialog == false && whiskey_team.GetComponent<TeamControl>().isOverlapDialog == false
            && whiskey_team.GetComponent<TeamControl>().isDialogCheckAll == true)
        {
            // Same steps as above, with the turn passing to the next team in order.
            roll_btn.GetComponent<rollButton>().IfOneMoreMove();
            Debug.Log("whiskey YutSideThrown : " + yutSideThrown.ToString());
            Debug.Log("whiskey chance : " + rollButton.oneMoreChance.ToString());
            if (rollButton.oneMoreChance > 0) whosTurn.text = "양주 팀 차례!";
            else
            {
                whosTurn.text = "칵테일 팀 차례!";
                rollButton.oneMoreChance = 1;
                whiskey_team.GetComponent<TeamControl>().TeamMoveAllowed = false;
            }
            whiskey_team.GetComponent<TeamControl>().howManyMove = 0;
            for (int idx = 0; idx < 3; idx++)
            {
                GameObject player = whiskey_team.GetComponent<TeamControl>().players[idx];
                Debug.Log(idx.ToString() + " : " + player.GetComponent<FollowThePath>().startPointIndex.ToString());
                player.GetComponent<FollowThePath>().startPointIndex = player.GetComponent<FollowThePath>().wayPointIndex;
                player.GetComponent<FollowThePath>().isBackdoMove = false;
            }

            if (whiskey_team.GetComponent<TeamControl>().nowMovePlayer != null)
            {
                whiskey_team.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().moveAllowed = false;
                whiskey_team.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().isEnd = false;
            }
            whiskey_team.GetComponent<TeamControl>().isDialogCheckAll = false;
        }

        else if (cocktail_team.GetComponent<TeamControl>().howManyMove >= abs(yutSideThrown) && cocktail_team.GetComponent<TeamControl>().isReallyMove == true
            && cocktail_team.GetComponent<TeamControl>().isCatchDialog == false && cocktail_team.GetComponent<TeamControl>().isOverlapDialog == false
            && cocktail_team.GetComponent<TeamControl>().isDialogCheckAll == true)
        {
            // Same steps as above; when the turn passes on, it wraps back to the soju team.
            roll_btn.GetComponent<rollButton>().IfOneMoreMove();
            Debug.Log("coctail YutSideThrown : " + yutSideThrown.ToString());
            Debug.Log("coctail chance : " + rollButton.oneMoreChance.ToString());
            if (rollButton.oneMoreChance > 0) whosTurn.text = "칵테일 팀 차례!";
            else
            {
                whosTurn.text = "소주 팀 차례!";
                rollButton.oneMoreChance = 1;
                cocktail_team.GetComponent<TeamControl>().TeamMoveAllowed = false;
            }
            cocktail_team.GetComponent<TeamControl>().howManyMove = 0;
            for (int idx = 0; idx < 3; idx++)
            {
                GameObject player = cocktail_team.GetComponent<TeamControl>().players[idx];
                Debug.Log(idx.ToString() + " : " + player.GetComponent<FollowThePath>().startPointIndex.ToString());
                player.GetComponent<FollowThePath>().startPointIndex = player.GetComponent<FollowThePath>().wayPointIndex;
                player.GetComponent<FollowThePath>().isBackdoMove = false;
            }

            if (cocktail_team.GetComponent<TeamControl>().nowMovePlayer != null)
            {
                cocktail_team.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().moveAllowed = false;
                cocktail_team.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().isEnd = false;
            }
            cocktail_team.GetComponent<TeamControl>().isDialogCheckAll = false;
        }


        // Win checks run every frame after the turn logic and don't exclude each other, so if
        // several teams reach 0, the text shows the last one checked.
        if (soju_team.GetComponent<TeamControl>().leftPlayer == 0)
        {
            whoWinsText.gameObject.SetActive(true);

            whoWinsText.GetComponent<Text>().text = "소주 팀 승리!";
            gameOver = true;
        }

        if (beer_team.GetComponent<TeamControl>().leftPlayer == 0)
        {
            whoWinsText.gameObject.SetActive(true);

            whoWinsText.GetComponent<Text>().text = "맥주 팀 승리!";
            gameOver = true;
        }

        if (whiskey_team.GetComponent<TeamControl>().leftPlayer == 0)
        {
            whoWinsText.gameObject.SetActive(true);

            whoWinsText.GetComponent<Text>().text = "양주 팀 승리!";
            gameOver = true;
        }

        if (cocktail_team.GetComponent<TeamControl>().leftPlayer == 0)
        {
            whoWinsText.gameObject.SetActive(true);

            whoWinsText.GetComponent<Text>().text = "칵테일 팀 승리!";
            gameOver = true;

        }

        // Once gameOver is set, all four teams are deactivated and Application.Quit is called,
        // which the editor ignores, so this block repeats each frame there.
        if (gameOver)
        {
            soju_team.SetActive(false);
            beer_team.SetActive(false);
            whiskey_team.SetActive(false);
            cocktail_team.SetActive(false);
            Application.Quit();


        }

    }

    /// <summary>
    /// Enables the chosen team's moves, opens Who_dialog and calls the team's four button methods
    /// in the order shown. Values other than 1 to 4 match no case and change nothing.
    /// </summary>
    public static void MoveTeam(int TeamToMove) // 여기서 소주 맥주 양주 칵테일 선택을 TeamControl.cs에 전해준다
    {
        switch (TeamToMove)
        {
            case 1:
                soju_team.GetComponent<TeamControl>().TeamMoveAllowed = true;
                Who_dialog.SetActive(true);
                soju_team.GetComponent<TeamControl>().isWhoDialog = true;
                Debug.Log("1");
                soju_team.GetComponent<TeamControl>().button_interactable_reset();
                soju_team.GetComponent<TeamControl>().button_exist_interactable();
                soju_team.GetComponent<TeamControl>().button_new_interactable();
                soju_team.GetComponent<TeamControl>().button_not_interactable();
                break;
            case 2:
                beer_team.GetComponent<TeamControl>().TeamMoveAllowed = true;
                Who_dialog.SetActive(true);
                beer_team.GetComponent<TeamControl>().isWhoDialog = true;
                Debug.Log("2");
                beer_team.GetComponent<TeamControl>().button_interactable_reset();
                beer_team.GetComponent<TeamControl>().button_exist_interactable();
                beer_team.GetComponent<TeamControl>().button_new_interactable();
                beer_team.GetComponent<TeamControl>().button_not_interactable();
                break;
            case 3:
                whiskey_team.GetComponent<TeamControl>().TeamMoveAllowed = true;
                Who_dialog.SetActive(true);
                whiskey_team.GetComponent<TeamControl>().isWhoDialog = true;
                Debug.Log("3");
                whiskey_team.GetComponent<TeamControl>().button_interactable_reset();
                whiskey_team.GetComponent<TeamControl>().button_exist_interactable();
                whiskey_team.GetComponent<TeamControl>().button_new_interactable();
                whiskey_team.GetComponent<TeamControl>().button_not_interactable();
                break;
            case 4:
                cocktail_team.GetComponent<TeamControl>().TeamMoveAllowed = true;
                Who_dialog.SetActive(true);
                cocktail_team.GetComponent<TeamControl>().isWhoDialog = true;
                Debug.Log("4");
                cocktail_team.GetComponent<TeamControl>().button_interactable_reset();
                cocktail_team.GetComponent<TeamControl>().button_exist_interactable();
                cocktail_team.GetComponent<TeamControl>().button_new_interactable();
                cocktail_team.GetComponent<TeamControl>().button_not_interactable();
                break;
        }

    }

    /// <summary>
    /// Absolute value; for example, abs(-1) is 1, so a back step still needs one counted step.
    /// int.MinValue overflows and stays negative.
    /// </summary>
    public int abs(int n)
    {
        if (n < 0) return (-1) * n;
        else return n;
    }
}
