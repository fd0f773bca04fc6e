/*
 * Animates one of the four throwing sticks and scores it when it lands. rollButton sets the random
 * values and Move, and each stick flies back and then returns. On landing, a stick adds its side
 * to static totals in GameControl. The fourth landing turns the total into the throw result and
 * may grant another chance, and each landing also updates TextChange.
 */
using UnityEngine;

public class UckMove : MonoBehaviour
{
    private Vector3 moveVelocity = Vector3.back;
    private Vector3 moveRandom = new Vector3(0,0,1);
    public float xDirection = 1;
    public float yDirection;
    public float randRotate;
    public float moveRotate;
    public int randResult;
    public int turnState;
    Animator anim;

    public bool Move = false;
    public bool Land = false;
    public float moveSpeed;
    TextChange yutResultText;
    UckMove backdo;


    void Start()
    {
        yutResultText = GameObject.Find("yutResult").GetComponent<TextChange>();
        // Every stick checks the stick named "uck1" when deciding a back-do.
        backdo = GameObject.Find("uck1").GetComponent<UckMove>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        // A stick lands when it rises above z -3 before Land is set. Starting at z -3 with speed
        // 4.5, it moves toward lower z until the speed reaches zero after 0.75 seconds, then
        // returns.
        if (transform.position.z > -3 && Land == false)
        {
            moveSpeed = 0;
            moveRotate = 0;
            Move = false;
            anim.SetInteger("RandResult", randResult);
            anim.SetInteger("RL_turn", 0);

            // randResult is 1 or 2, so each stick adds 0 or 1.
            GameControl.temp_result += (randResult - 1);
            GameControl.yut_count += 1;

            if(GameControl.yut_count == 4)
            {
                // If uck1 shows 2 and the total is 1, only uck1 added 1, and the result becomes
                // -1. A total of 0, from four sticks showing 1, becomes 5.
                if (backdo.randResult == 2 && GameControl.temp_result == 1)
                {
                    GameControl.temp_result = -1;
                } 
                else if (GameControl.temp_result == 0)
                {
                    GameControl.temp_result = 5;
                }
                if(GameControl.temp_result == 4 || GameControl.temp_result == 5)
                {
                    rollButton.oneMoreChance += 1;
                }    
                GameControl.yutSideThrown = GameControl.temp_result;
                Debug.Log( "윳결과 : " + GameControl.yutSideThrown.ToString());
                // Both counters are cleared so the next four landings start over.
                GameControl.yut_count = 0;
                GameControl.temp_result = 0;
            }
            yutResultText.End += 1;
            Land = true;
            
            yutResultText.ResultTextSet();
        }
        else
        {
            // Before landing, speed keeps dropping by 6 a second, eventually going negative, which
            // reverses the motion along moveVelocity toward lower z.
            moveSpeed -= 6f * Time.deltaTime;
        }
        
        if (Move)
        {
            anim.SetInteger("RL_turn", turnState);
            moveRandom = new Vector3(xDirection, yDirection, 0);

            gameObject.transform.position += moveVelocity * moveSpeed * Time.deltaTime;
            // Scale grows while speed is positive and shrinks once it turns negative.
            gameObject.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f) * moveSpeed * Time.deltaTime;
            gameObject.transform.position += moveRandom * 1f * Time.deltaTime;

            moveRotate += randRotate ;
            transform.Rotate(0f, 0f, moveRotate * Time.deltaTime);
        }
    }

    public void PositionReset()
    {
        anim.SetInteger("RandResult", 0);
        gameObject.transform.position = new Vector3(0, 0, -3);

        gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

        transform.Rotate(0f, 0f, 0f);


        yutResultText.TextReset();
        
    }

    public void PositionUnder()
    {
        // Moves the stick to z 3, above the landing line; Land is still true from landing, so it
        // is not counted again.
        gameObject.transform.position = new Vector3(0, 0, 3);

        yutResultText.TextReset();

    }

}
