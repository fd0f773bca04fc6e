/*
 * Handles the two choices of the move dialog for the piece tagged "Player" that has isDialog set.
 * Option one may jump the piece's waypoint index to another index, and option two advances it by
 * one. Both handlers hide the shared dialog and shift wayPointIndex and startPointIndex by the
 * same amount. They then take one step toward the new waypoint and clear isDialog so the piece is
 * no longer selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class PathFindButton : MonoBehaviour
{
    /// <summary>
    /// Holds the piece the last click acted on, and is overwritten only when a flagged piece is
    /// found.
    /// </summary>
    public GameObject playerOn5;
    public GameObject waypoint5;
    GameObject[] players;


    // Start is called before the first frame update
    public void Start()
    {
        // Collected at Start and again on each click, so pieces that enter the board later are
        // found too.
        players = GameObject.FindGameObjectsWithTag("Player");

    }

    public void button_1_clicked()
    {
        players = GameObject.FindGameObjectsWithTag("Player");
        // If several pieces have isDialog set, the last one in the array wins. If none has it, the
        // piece from the previous click or the Inspector is used.
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i].GetComponent<FollowThePath>().isDialog == true)
            {
                playerOn5 = players[i];
            }
        }


        playerOn5.GetComponent<FollowThePath>().manager.Move_dialog.SetActive(false);
        // Option one changes only these four indices: 5 becomes 20, 10 becomes 25, 22 becomes 28
        // and 27 becomes 23, and any other index is left as it is. Both indices move by the same
        // amount, so their difference stays the same.
        if (playerOn5.GetComponent<FollowThePath>().wayPointIndex==5 || playerOn5.GetComponent<FollowThePath>().wayPointIndex == 10)
        {
            playerOn5.GetComponent<FollowThePath>().wayPointIndex += 15;
            playerOn5.GetComponent<FollowThePath>().startPointIndex += 15;
        }
        else if (playerOn5.GetComponent<FollowThePath>().wayPointIndex == 22)
        {
            playerOn5.GetComponent<FollowThePath>().wayPointIndex += 6;
            playerOn5.GetComponent<FollowThePath>().startPointIndex += 6;
        }
        else if (playerOn5.GetComponent<FollowThePath>().wayPointIndex == 27)
        {
            playerOn5.GetComponent<FollowThePath>().wayPointIndex -= 4;
            playerOn5.GetComponent<FollowThePath>().startPointIndex -= 4;
        }
        // MoveTowards is called once here, so the piece moves at most moveSpeed times the frame
        // time toward the waypoint at the new index.
        playerOn5.GetComponent<FollowThePath>().transform.position = Vector2.MoveTowards(playerOn5.GetComponent<FollowThePath>().transform.position, playerOn5.GetComponent<FollowThePath>().waypoints[playerOn5.GetComponent<FollowThePath>().wayPointIndex].transform.position, playerOn5.GetComponent<FollowThePath>().moveSpeed * Time.deltaTime);
        playerOn5.GetComponent<FollowThePath>().isDialog = false;
    }

   

    public void button_2_clicked()
    {
        players = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i].GetComponent<FollowThePath>().isDialog == true)
            {
                playerOn5 = players[i];
            }
        }
        playerOn5.GetComponent<FollowThePath>().manager.Move_dialog.SetActive(false);
        // Option two always advances one waypoint, so index 5 becomes 6.
        playerOn5.GetComponent<FollowThePath>().wayPointIndex++;
        playerOn5.GetComponent<FollowThePath>().startPointIndex++;
        playerOn5.GetComponent<FollowThePath>().transform.position = Vector2.MoveTowards(playerOn5.GetComponent<FollowThePath>().transform.position, playerOn5.GetComponent<FollowThePath>().waypoints[playerOn5.GetComponent<FollowThePath>().wayPointIndex].transform.position, playerOn5.GetComponent<FollowThePath>().moveSpeed * Time.deltaTime);
        playerOn5.GetComponent<FollowThePath>().isDialog = false;
    }
}
