/*
 * Tracks the player's health and shield, shows both as image fill amounts, and ends the run when
 * health reaches zero. On death it resets the enemy prefab settings through HighScorePonasanje,
 * stores the score and time in static strings that the game-over scene reads, and loads the next
 * scene in build order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DetroyPlayer : MonoBehaviour
{
    HighScorePonasanje skripta;
    public Image helthImage;
    public Image ShiledImage;
    public float maxHealth = 100;
    public float health = 100;
    public float takeDamg = 10;
    public float stitovi = 100;
    public static string finalScoreText;
    public static string finalTimeText;
    private float finalScore;
    private string finalTime;

    void Update()
    {
        helthImage.fillAmount = health / maxHealth;
        // The shield bar treats 100 as its maximum, while health uses maxHealth.
        ShiledImage.fillAmount = stitovi / 100;
        if (health <= 0)
        {
            skripta = transform.gameObject.GetComponent<HighScorePonasanje>();
            skripta.Enemy1Default();
            skripta.Enemy2Default();
            finalScore = skripta.score;
            finalTime = skripta.timerText.text;
            finalTimeText = "TIME: " + finalTime;
            finalScoreText = "SCORE: " + finalScore.ToString();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex +1);
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "LaserE")
        {
            // Hits drain the shield first; only once it is at or below zero is it clamped to 0 and
            // health loses takeDamg. Example: shield 5 and damage 10 leave -5, and the next hit
            // clamps it to 0 and takes 10 health.
            if (stitovi <= 0) { stitovi =0; health -= takeDamg; }
            else
            {
                stitovi -= takeDamg;
            }
        }
        // Touching an enemy ship costs the same as an enemy laser.
        if (other.tag == "Enemy")
        {
            if (stitovi <= 0) { stitovi = 0; health -= takeDamg; }
            else
            {
                stitovi -= takeDamg;
            }
        }

    }
}
