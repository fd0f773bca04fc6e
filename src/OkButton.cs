using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Closes the penalty and stack dialogs without changing game state.
/// </summary>
public class OkButton : MonoBehaviour
{
    public GameControl manager;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void penalty_button_clicked()
    {
        manager.Penalty_dialog.SetActive(false);
    }

    public void overlap_button_clicked()
    {
        manager.Overlap_dialog.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
