/*
 * Shows the final score and time left in DetroyPlayer's static strings, and returns to the menu
 * two scenes back in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour
{
    public Text Score;
    public Text Timer;
    // Use this for initialization
    void Start()
    {
        Score.text = DetroyPlayer.finalScoreText;
        Timer.text = DetroyPlayer.finalTimeText;
    }
    public void goMainManu()
    {

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex -2);
    }
}
