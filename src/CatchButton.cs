/*
 * Handles the two answers to the catch dialog for whichever team has it open. Both handlers find
 * that team by its isCatchDialog flag, clear the flag, hide the dialog, empty the team's
 * same_Distance_Enemy list and make the roll button interactable again. Catching also does the
 * following for each listed enemy piece: sends it back to its first waypoint, hides it, returns
 * its stacked count to its own team's noStartPlayer, and adds that count to
 * rollButton.oneMoreChance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CatchButton : MonoBehaviour
{
    public GameControl manager;
    public GameObject NowTeam;
    private GameObject[] teams;
    public Button roll_btn;
    // Start is called before the first frame update
    void Start()
    {
        // Only objects that are active and tagged "Team" when Start runs are searched by the
        // handlers below.
        teams = GameObject.FindGameObjectsWithTag("Team");
        roll_btn = GameObject.Find("roll").GetComponent<Button>();
    }

    public void button_catch_clicked()
    {

        // If more than one team has the flag set, the last one in the array is used.
        for (int i = 0; i < teams.Length; i++) if (teams[i].GetComponent<TeamControl>().isCatchDialog == true) NowTeam = teams[i];
        NowTeam.GetComponent<TeamControl>().isCatchDialog = false;
        manager.Catch_diaglog.SetActive(false);

        for (int i = 0; i < NowTeam.GetComponent<TeamControl>().same_Distance_Enemy.Count; i++)
        {
            NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].GetComponent<FollowThePath>().wayPointIndex = 0;
            NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].GetComponent<FollowThePath>().startPointIndex = 0;
            NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].transform.position = NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].GetComponent<FollowThePath>().waypoints[0].position;
            NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].GetComponent<FollowThePath>().isActive = false;
            // The whole stack goes back to its owner, so a caught stack with howManyValue 2 adds 2
            // to that team's noStartPlayer and 2 to oneMoreChance.
            NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].GetComponentInParent<TeamControl>().noStartPlayer += NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].GetComponent<FollowThePath>().howManyValue;
            rollButton.oneMoreChance += NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].GetComponent<FollowThePath>().howManyValue;
            // A stacked piece is reset to a single piece with the first team sprite before it is
            // hidden, so it returns as one piece; a lone piece already has value 1.
            if(NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].GetComponent<FollowThePath>().howManyValue > 1)
            {
                NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].GetComponent<FollowThePath>().howManyValue = 1;
                NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].GetComponent<SpriteRenderer>().sprite = NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].GetComponentInParent<TeamControl>().playerSprites[0];
            }
            NowTeam.GetComponent<TeamControl>().same_Distance_Enemy[i].SetActive(false);
        }

        // The list is cleared only after the loop, so the index-based loop sees every caught
        // piece.
        NowTeam.GetComponent<TeamControl>().same_Distance_Enemy.Clear();

        roll_btn.interactable = true;
    }

    public void button_release_clicked()
    {
        for (int i = 0; i < teams.Length; i++) if (teams[i].GetComponent<TeamControl>().isCatchDialog == true) NowTeam = teams[i];
        NowTeam.GetComponent<TeamControl>().isCatchDialog = false;
        manager.Catch_diaglog.SetActive(false);
        NowTeam.GetComponent<TeamControl>().same_Distance_Enemy.Clear();
        Debug.Log("release!");
        roll_btn.interactable = true;
    }
}
