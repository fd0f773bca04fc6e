/*
 * Holds one team's pieces and turn state, and sets up the two buttons of the shared who dialog,
 * found by the names "who_button_1" and "who_button_2". The exist and new checks can only switch
 * their buttons off. When both end up off, button_not_interactable closes the dialog and
 * re-enables the roll button. button_interactable_reset is what turns both buttons on again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamControl : MonoBehaviour
{
    public bool TeamMoveAllowed = false;
    public GameObject[] players;
    public GameControl manager;
    public int howManyMove = 0;
    public bool isReallyMove = false;
    public bool isWhoDialog = false;
    public GameObject nowMovePlayer = null;
    public bool isExistButton = false;
    public bool isCatchDialog = false;
    public bool isOverlapDialog = false;
    public Text left_player_text;
    public int leftTurn = 0;
    public Sprite[] playerSprites;
    public bool isDialogCheckAll = false;
    public Button exist_btn;
    public Button new_btn;
    public Button roll_btn;

    public int leftPlayer = 3;
    public int noStartPlayer = 3;
    public List<GameObject> same_Distance_Enemy = new List<GameObject>();
    public List<GameObject> same_Distance_Team = new List<GameObject>();



    private void Awake()
    {
        // Puts the first three pieces on waypoint 0 and hides them, so players needs at least
        // three entries.
        for (int i = 0; i < 3; i++)
        {
            players[i].transform.position = players[i].GetComponent<FollowThePath>().waypoints[0].position;
            players[i].SetActive(false);
        }
        nowMovePlayer = null;
    }
    // Start is called before the first frame update
    void Start()
    {
        howManyMove = 0;
        isReallyMove = false;
        roll_btn = GameObject.Find("roll").GetComponent<Button>();
    }

    public void button_exist_interactable()
    {
        exist_btn = GameObject.Find("who_button_1").GetComponent<Button>();
        // Equal counts leave the first button disabled, as at the start when both are 3.
        if (noStartPlayer == leftPlayer)
        {
            exist_btn.interactable = false;
        }
    }

   public void button_new_interactable()
    {
        new_btn= GameObject.Find("who_button_2").GetComponent<Button>();

        // A back-do result (-1) disables the second button and returns before the count check.
        if (GameControl.yutSideThrown == -1)
        {
            new_btn.interactable = false;
            return;
        }

        if (noStartPlayer == 0)
        {
            new_btn.interactable = false;
        }

    }

    public void button_not_interactable()
    {
        exist_btn = GameObject.Find("who_button_1").GetComponent<Button>();
        new_btn = GameObject.Find("who_button_2").GetComponent<Button>();
        // When neither button is usable, the dialog is closed and the roll button enabled again.
        // howManyMove is set to 6, and isReallyMove and isDialogCheckAll are set, for other code
        // to read.
        if(new_btn.interactable == false && exist_btn.interactable == false)
        {
            howManyMove = 6;
            isReallyMove = true;
            isDialogCheckAll = true;
            isWhoDialog = false;
            GameControl.Who_dialog.SetActive(false);
            roll_btn.interactable = true;
        }
    }

    public void button_interactable_reset()
    {
        exist_btn = GameObject.Find("who_button_1").GetComponent<Button>();
        new_btn = GameObject.Find("who_button_2").GetComponent<Button>();

        exist_btn.interactable = true;
        new_btn.interactable = true;

    }



   
}
