/*
 * Answers the who dialog for the team whose isWhoDialog is set, found among the objects tagged
 * "Team" at Start. Exist marks the team to move a piece already out. New puts the first unstarted
 * piece on the board and starts its movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhoButton : MonoBehaviour
{
    GameObject[] teams;
    public GameObject NowTeam;
    public GameControl manager;
    public static GameObject target;
    void Start()
    {
        teams = GameObject.FindGameObjectsWithTag("Team");
    }

    public void button_exist_clicked()
    {
        // The last flagged team wins; if none is flagged, NowTeam keeps its previous value.
        for (int i = 0; i < teams.Length; i++)
        {
            if (teams[i].GetComponent<TeamControl>().isWhoDialog == true)
            {
                NowTeam = teams[i];
            }
        }
        NowTeam.GetComponent<TeamControl>().isExistButton = true;
        NowTeam.GetComponent<TeamControl>().isWhoDialog = false;
        GameControl.Who_dialog.SetActive(false);
    }


    public void button_new_clicked()
    {
        for (int i = 0; i < teams.Length; i++)
        {
            if (teams[i].GetComponent<TeamControl>().isWhoDialog == true)
            {
                NowTeam = teams[i];
            }
        }
        for (int i = 0; i < NowTeam.GetComponent<TeamControl>().players.Length; i++)
        {
            GameObject go = NowTeam.GetComponent<TeamControl>().players[i];
            // Picks the first piece that has neither won nor started, and the break starts at most
            // one. If none qualifies, the dialog still closes without a new piece.
            if (go.GetComponent<FollowThePath>().isWin == false && go.GetComponent<FollowThePath>().isActive == false)
            {
                go.SetActive(true);
                go.GetComponent<FollowThePath>().isActive = true;
                NowTeam.GetComponent<TeamControl>().nowMovePlayer = go;
                go.GetComponent<FollowThePath>().moveAllowed = true;
                go.transform.position = go.GetComponent<FollowThePath>().waypoints[0].position;
                NowTeam.GetComponent<TeamControl>().noStartPlayer--;
                Debug.Log(go.GetComponent<FollowThePath>().moveAllowed);
                Debug.Log(go.GetComponentInParent<TeamControl>().TeamMoveAllowed);
                // The coroutine runs on the piece's own FollowThePath component.
                go.GetComponent<FollowThePath>().StartCoroutine(go.GetComponent<FollowThePath>().Move());
                break;
            }
        }
        NowTeam.GetComponent<TeamControl>().isWhoDialog = false;
        GameControl.Who_dialog.SetActive(false);       
    }
}
