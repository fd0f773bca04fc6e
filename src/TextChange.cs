/*
 * Shows the throw result and the remaining-chance count in two UI texts. Each landing stick raises
 * End and calls ResultTextSet, and TextReset clears the text and counters before the next throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextChange : MonoBehaviour
{
    public Text ScriptTxt;
    public Text ChanceTxt;
    public int BackdoResult;
    public int End;

    void Start()
    {
        ScriptTxt.text = "";
    }

    void Update()
    {

    }

    public void TextReset()
    {
        ScriptTxt.text = "";
        BackdoResult = 0;
        End = 0;
    }

    /// <summary>
    /// Writes only when End is exactly 4, so the first three landings leave the text empty.
    /// </summary>
    public void ResultTextSet()
    {
        // yutSideThrown uses -1 for back-do, 1 to 4 for the counts and 5 for mo.
        if (End == 4)
        {
            if (GameControl.yutSideThrown == -1)
            {
                ScriptTxt.text = "빽도";
            }
            else if (GameControl.yutSideThrown == 1)
            {
                ScriptTxt.text = "도";
            }
            else if (GameControl.yutSideThrown == 2)
            {
                ScriptTxt.text = "개";
            }
            else if (GameControl.yutSideThrown == 3)
            {
                ScriptTxt.text = "걸";
            }
            else if (GameControl.yutSideThrown == 4)
            {
                ScriptTxt.text = "윷";
            }
            else if (GameControl.yutSideThrown == 5)
            {
                ScriptTxt.text = "모";
            }
        }
    }

    public void ChanceTextSet()
    {
        // Reads the static count kept by rollButton, so it shows the latest value after a press or
        // a bonus chance.
        ChanceTxt.text = "남은기회 : " + rollButton.oneMoreChance.ToString() + "번";
    }
}
