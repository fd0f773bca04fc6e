/*
 * Moves one piece along its waypoint array in a coroutine that ticks every 0.05 s while both the
 * piece and its parent team may move. Each time the piece reaches its current waypoint, the
 * coroutine picks the next index. A throw of -1 steps back once. Branch starts open Move_dialog
 * with two arrow labels, and other fixed waypoints jump or score. Each reached waypoint is counted
 * in the parent TeamControl's howManyMove. When the count meets the throw, isEnd is set, and
 * Update then gathers pieces on the same spot to open the overlap or catch dialog.
 * GameControl.Update ends or continues the turn. Mouse clicks choose which piece of the moving
 * team gets moveAllowed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FollowThePath : MonoBehaviour
{

    /// <summary>
    /// Board positions; a caught or merged piece is parked at index 0, and index 30 is where a
    /// piece scores.
    /// </summary>
    public Transform[] waypoints;
    [SerializeField]
    public float moveSpeed = 1f;
    [HideInInspector]
    public int wayPointIndex;
    /// <summary>
    /// Waypoint the piece stood on at the start of the current throw; GameControl copies
    /// wayPointIndex into it at each turn end, and the back-step and branch rules test it.
    /// </summary>
    public int startPointIndex;
    public bool moveAllowed = false;
    public bool isDialog = false;
    public bool isEnd = false;
    /// <summary>
    /// Set once the single back step for a -1 throw has been chosen, so later ticks on the new
    /// waypoint don't step back again; GameControl clears it.
    /// </summary>
    public bool isBackdoMove = false;
    public bool isActive = false;
    public bool isWin = false;

    public GameControl manager;
    /// <summary>
    /// Number of pieces stacked in this one; merging adds to it, and scoring and catching move that
    /// many pieces at once.
    /// </summary>
    public int howManyValue = 1;
    public Button roll_btn;
    public GameObject[] all_player;

    void Start()
    {
        roll_btn = GameObject.Find("roll").GetComponent<Button>();
        isEnd = false;
        isBackdoMove = false;
    }

    public IEnumerator Move()
    {
        while (true)
        {
            if (moveAllowed && transform.parent.GetComponent<TeamControl>().TeamMoveAllowed)
            {
                // A -1 throw goes one index back. The starts 1, 20 and 25 are exceptions: they go
                // to 30, 5 and 10 instead of the next lower index.
                if (isDialog == false && GameControl.yutSideThrown == -1 && isBackdoMove == false && transform.position == waypoints[wayPointIndex].transform.position)
                {
                    transform.parent.GetComponent<TeamControl>().isReallyMove = false;
                    if (startPointIndex == 1) wayPointIndex = 30;
                    else if (startPointIndex == 20) wayPointIndex = 5;
                    else if (startPointIndex == 25) wayPointIndex = 10;
                    else wayPointIndex -= 1;
                    isBackdoMove = true;
                }

                else if (isDialog == false && transform.parent.GetComponent<TeamControl>().howManyMove < GameControl.yutSideThrown && transform.position == waypoints[wayPointIndex].transform.position)
                {
                    transform.parent.GetComponent<TeamControl>().isReallyMove = false;
                    if (startPointIndex == 5) //start at 5
                    {
                        isDialog = true;
                        manager.button_1_text.GetComponent<Text>().text = "↙\uFE0E";
                        manager.button_2_text.GetComponent<Text>().text = "←";
                        manager.Move_dialog.SetActive(true);
                    }
                    else if (startPointIndex == 10) //start at 10
                    {
                        isDialog = true;
                        manager.button_1_text.GetComponent<Text>().text = "↘\uFE0E";
                        manager.button_2_text.GetComponent<Text>().text = "↓";
                        manager.Move_dialog.SetActive(true);
                    }
                    else if (startPointIndex == 22) //start at 22
                    {
                        isDialog = true;
                        manager.button_1_text.GetComponent<Text>().text = "↘\uFE0E";
                        manager.button_2_text.GetComponent<Text>().text = "↙\uFE0E";
                        manager.Move_dialog.SetActive(true);
                    }
                    else if (startPointIndex == 27) //start at 27
                    {
                        isDialog = true;
                        manager.button_1_text.GetComponent<Text>().text = "↙\uFE0E";
                        manager.button_2_text.GetComponent<Text>().text = "↘\uFE0E";
                        manager.Move_dialog.SetActive(true);
                    }
                    else if (wayPointIndex == 24) wayPointIndex -= 9;
                    else if (wayPointIndex == 19) wayPointIndex += 11;
                    else if (wayPointIndex == 30)
                    {
                        // Scoring removes the whole stack from leftPlayer; for example, a stack of
                        // 2 lowers 3 to 1.
                        transform.parent.GetComponent<TeamControl>().leftPlayer -= howManyValue;
                        transform.parent.GetComponent<TeamControl>().left_player_text.GetComponent<Text>().text =
                            transform.parent.GetComponent<TeamControl>().leftPlayer.ToString();
                        // When the team's current mover has scored, howManyMove is forced to 6 and
                        // isDialogCheckAll set. The position check in Update is then skipped, and
                        // GameControl sees the turn as finished for any throw up to 6.
                        if (transform.parent.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().wayPointIndex == 30)
                        {
                            isWin = true;
                            transform.parent.GetComponent<TeamControl>().howManyMove = 6;
                            transform.parent.GetComponent<TeamControl>().isDialogCheckAll = true;
                            transform.parent.GetComponent<TeamControl>().nowMovePlayer.SetActive(false);
                        }
                    }
                    else wayPointIndex += 1;
                }

                // Moves at most moveSpeed * 0.05 units per tick; with moveSpeed 1 that is 0.05
                // units every 0.05 s. MoveTowards returns the target exactly on arrival, which the
                // equality tests rely on.
                transform.position = Vector2.MoveTowards(transform.position, waypoints[wayPointIndex].transform.position, moveSpeed * 0.05f);

                // Counts a step on each tick that finds the piece on its target with no dialog
                // pending. It keeps counting while the piece waits after its last step, which is
                // why the end tests below use >=.
                if (isDialog == false && transform.position == waypoints[wayPointIndex].transform.position && !transform.GetComponentInParent<TeamControl>().isCatchDialog && !transform.GetComponentInParent<TeamControl>().isOverlapDialog)
                
                
                {
                    transform.parent.GetComponent<TeamControl>().howManyMove += 1;
                    
                }


                // Set on every tick after the step logic, so the false written when a new target
                // is chosen lasts only within that tick.
                transform.parent.GetComponent<TeamControl>().isReallyMove = true;

                // For a -1 throw the move ends at one counted step. Otherwise it ends at the
                // throw's absolute value. The roll button is re-enabled here only when no catch or
                // overlap dialog is open; the dialog handlers enable it otherwise.
                if (transform.parent.GetComponent<TeamControl>().howManyMove == -GameControl.yutSideThrown && transform.parent.GetComponent<TeamControl>().isReallyMove)
                {
                    isEnd = true;
                    if(!transform.GetComponentInParent<TeamControl>().isCatchDialog && !transform.GetComponentInParent<TeamControl>().isOverlapDialog)
                        roll_btn.interactable = true;

                }
                else if (transform.parent.GetComponent<TeamControl>().howManyMove >= manager.abs(GameControl.yutSideThrown) && transform.parent.GetComponent<TeamControl>().isReallyMove)
                {
                    isEnd = true;
                    if (!transform.GetComponentInParent<TeamControl>().isCatchDialog && !transform.GetComponentInParent<TeamControl>().isOverlapDialog)
                        roll_btn.interactable = true;
                }



            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Every Player-tagged collider under the cursor whose team may move and has isExistButton set
    /// becomes the team's nowMovePlayer. Clearing isExistButton makes later hits from the same team
    /// in this loop fail, so one click picks one piece per team.
    /// </summary>
    public void CastRay()
    {
        WhoButton.target = null;
        // A zero-length ray from the cursor's world point returns every collider that contains
        // that point.
        foreach (RaycastHit2D hit in Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero))
        {
            if (hit.collider != null && hit.collider.gameObject.tag == "Player" && hit.collider.gameObject.GetComponentInParent<TeamControl>().TeamMoveAllowed && hit.collider.gameObject.GetComponentInParent<TeamControl>().isExistButton == true)
            {
                hit.collider.gameObject.GetComponentInParent<TeamControl>().nowMovePlayer = hit.collider.gameObject;
                hit.collider.gameObject.GetComponent<FollowThePath>().moveAllowed = true;
                hit.collider.gameObject.GetComponentInParent<TeamControl>().isExistButton = false;
            }
        }
    }

    /// <summary>
    /// Each piece runs this Update, so each click calls CastRay once per piece.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            CastRay();

        }

        if (isEnd == true)
        {
            // Runs once per finished move. It waits until no dialog is pending and the team hasn't
            // yet done its position check.
            if(!transform.GetComponentInParent<TeamControl>().isDialogCheckAll && !transform.GetComponentInParent<TeamControl>().isCatchDialog && !transform.GetComponentInParent<TeamControl>().isOverlapDialog)
            {
                all_player = GameObject.FindGameObjectsWithTag("Player");
                Debug.Log("돌아!");
                Debug.Log(transform);
                for (int i = 0; i < all_player.Length; i++)
                {
                    float distance = Vector2.Distance(transform.position, all_player[i].transform.position);

                    // Only exact matches count, which works because pieces stop on the waypoint's
                    // exact position. Pieces of another team go to the catch list, and pieces of
                    // the same team go to the overlap list. Contains keeps duplicates out.
                    if (distance == 0 && gameObject != all_player[i] && transform.parent != all_player[i].transform.parent) //CATCH
                    {
                        if (!transform.GetComponentInParent<TeamControl>().same_Distance_Enemy.Contains(all_player[i]))
                        {
                            transform.GetComponentInParent<TeamControl>().same_Distance_Enemy.Add(all_player[i]);
                        }

                    }
                    else if (distance == 0 && gameObject != all_player[i] && transform.parent == all_player[i].transform.parent
                        && !transform.GetComponentInParent<TeamControl>().same_Distance_Team.Contains(all_player[i])) //OVERLAP
                    {
                        transform.GetComponentInParent<TeamControl>().same_Distance_Team.Add(all_player[i]);

                    }




                }

                // The overlap check runs first, and both dialogs can open in the same frame.
                if (transform.GetComponentInParent<TeamControl>().same_Distance_Team.Count > 0) //OVERLAP
                {
                    manager.Overlap_dialog.SetActive(true);
                    transform.GetComponentInParent<TeamControl>().isOverlapDialog = true;


                }

                if (transform.GetComponentInParent<TeamControl>().same_Distance_Enemy.Count > 0) //CATCH
                {
                    manager.Catch_diaglog.SetActive(true);
                    transform.GetComponentInParent<TeamControl>().isCatchDialog = true;

                }
                isEnd = false;
                // Setting isDialogCheckAll keeps this block from running again until GameControl
                // clears it at the end of the turn.
                transform.GetComponentInParent<TeamControl>().isDialogCheckAll = true;
            }

        }

    }
}
