/*
 * Runs a throw. PushButton consumes a chance and resets the sticks, throws them after one second,
 * and passes the result to the team in turn after four. IfOneMoreMove reopens the button gate and
 * passes the turn on when no chances remain.
 */
using UnityEngine;
using UnityEngine.UI;



public class rollButton : MonoBehaviour
{
    int whosTurn = 1;
    public static bool coroutineAllowed = true;
    public static int oneMoreChance = 1;
    public static bool isStart = true;
    public Button btn;

    UckMove[] uckMove = new UckMove[4];

    void Start()
    {
        btn = GameObject.Find("roll").GetComponent<Button>();
        uckMove[0] = GameObject.Find("uck1").GetComponent<UckMove>();
        uckMove[1] = GameObject.Find("uck2").GetComponent<UckMove>();
        uckMove[2] = GameObject.Find("uck3").GetComponent<UckMove>();
        uckMove[3] = GameObject.Find("uck4").GetComponent<UckMove>();
    }

    public void PushButton()
    {
        // coroutineAllowed stays false until IfOneMoreMove runs, so further presses in between do
        // nothing.
        if (GameControl.gameOver == false && coroutineAllowed == true)
        {
            btn.interactable = false;
            coroutineAllowed = false;
            oneMoreChance -= 1;
            YutPostionReset();
            Invoke("YutMove", 1f);
            Invoke("UserMove", 4f);
        }
    }

    public void UserMove()
    {
        // whosTurn stays between 1 and 4, so one of these branches always runs.
        if (whosTurn == 1)
        {
            GameControl.MoveTeam(1);
        }
        else if (whosTurn == 2)
        {
            GameControl.MoveTeam(2);

        }
        else if (whosTurn == 3)
        {
            GameControl.MoveTeam(3);
        }
        else if (whosTurn == 4)
        {
            GameControl.MoveTeam(4);
        }

        for (int i = 0; i < 4; i++)
        {
            uckMove[i].PositionUnder();
        }
    }



    public void IfOneMoreMove()
    {
        if (oneMoreChance > 0 )
        {
            coroutineAllowed = true;

            Debug.Log("이제 차례 몇번 남음?"+ oneMoreChance.ToString());
        }
        else if (oneMoreChance == 0 )
        {
            // Turns cycle through 1, 2, 3 and 4; for example, 4 % 4 + 1 gives 1.
            whosTurn = whosTurn % 4 + 1;
            coroutineAllowed = true;
        }
    }

    public void YutPostionReset()
    {
        for (int i = 0; i < 4; i++)
        {
            uckMove[i].PositionReset();
        }
    }

    public void YutMove()
    {
        for(int i = 0; i < 4; i++)
        {
            uckMove[i].Move = true;
            uckMove[i].Land = false;
            uckMove[i].moveSpeed = Random.Range(4.0f, 5.0f);
            uckMove[i].xDirection = Random.Range(-1.0f, 1.0f);
            uckMove[i].yDirection = Random.Range(-1.0f, 1.0f);
            uckMove[i].randRotate = Random.Range(-2.0f, 2.0f);
            // Integer Random.Range excludes the max, so randResult and turnState are 1 or 2. The
            // float ranges above include both ends.
            uckMove[i].randResult = Random.Range(1, 3);

            uckMove[i].turnState = Random.Range(1, 3);
        }
    }
}
