/*
 * Handles the two answers to the overlap dialog for whichever team has isOverlapDialog set.
 * Merging folds each same-team piece on the mover's spot into nowMovePlayer: the mover's
 * howManyValue grows by that piece's value and its sprite follows the new size. The absorbed piece
 * is reset to index 0 and hidden. Separating only clears the list. Both then hide the dialog,
 * clear the flag and re-enable the roll button.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlapButton : MonoBehaviour
{
    public GameControl manager;
    public GameObject NowTeam;
    private GameObject[] teams;
    public Button roll_btn;
    // Start is called before the first frame update
    void Start()
    {
        teams = GameObject.FindGameObjectsWithTag("Team");
        roll_btn = GameObject.Find("roll").GetComponent<Button>();
    }

    public void button_overlap_clicked()
    {
        // Only teams found at Start are searched, and the last flagged one wins.
        for (int i = 0; i < teams.Length; i++) if (teams[i].GetComponent<TeamControl>().isOverlapDialog == true) NowTeam = teams[i];
        NowTeam.GetComponent<TeamControl>().isOverlapDialog = false;
        manager.Overlap_dialog.SetActive(false);

        for (int i = 0; i < NowTeam.GetComponent<TeamControl>().same_Distance_Team.Count; i++) // 같이 이동가능
        {
            NowTeam.GetComponent<TeamControl>().same_Distance_Team[i].GetComponent<FollowThePath>().isActive = false;
            NowTeam.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().howManyValue += NowTeam.GetComponent<TeamControl>().same_Distance_Team[i].GetComponent<FollowThePath>().howManyValue;
            // The sprite index is the stack size minus one; for example, a mover of 1 plus a piece
            // of 2 gives 3 and uses playerSprites[2], so playerSprites needs an entry for each
            // stack size reached.
            NowTeam.GetComponent<TeamControl>().nowMovePlayer.GetComponent<SpriteRenderer>().sprite = NowTeam.GetComponent<TeamControl>().playerSprites[NowTeam.GetComponent<TeamControl>().nowMovePlayer.GetComponent<FollowThePath>().howManyValue - 1];

            // Only the indices are reset; the hidden piece keeps its current transform position.
            NowTeam.GetComponent<TeamControl>().same_Distance_Team[i].GetComponent<FollowThePath>().startPointIndex = 0;
            NowTeam.GetComponent<TeamControl>().same_Distance_Team[i].GetComponent<FollowThePath>().wayPointIndex = 0;
            NowTeam.GetComponent<TeamControl>().same_Distance_Team[i].SetActive(false);
        }

        NowTeam.GetComponent<TeamControl>().same_Distance_Team.Clear();

        roll_btn.interactable = true;
    }

    public void button_seperate_clicked()
    {
        for (int i = 0; i < teams.Length; i++) if (teams[i].GetComponent<TeamControl>().isOverlapDialog == true) NowTeam = teams[i];
        NowTeam.GetComponent<TeamControl>().isOverlapDialog = false;
        manager.Overlap_dialog.SetActive(false);
        NowTeam.GetComponent<TeamControl>().same_Distance_Team.Clear();
        Debug.Log("release!");
        roll_btn.interactable = true;
    }
}
