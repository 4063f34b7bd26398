/*
 * Shows the score and elapsed time and raises difficulty as the score grows. It edits the
 * EnemyMovment and PlayerPosition components of the Enemy and PlayerDestroyer prefabs loaded from
 * Resources, so enemies instantiated from them later get the new values; DetroyPlayer calls the
 * two Default methods on death to put them back.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScorePonasanje : MonoBehaviour
{
    GameObject Enemey1;
    EnemyMovment Enemy1_M;
    PlayerPosition Enemy1_P;
    GameObject Enemey2;
    EnemyMovment Enemy2_M;
    PlayerPosition[] Enemy2_P;
    DetroyPlayer povecajDmg;
    public Text scoreText;
    public Text timerText;
    public float score;
    float startTime;
    public float granicaTeskoce = 1000;
    void Start()
    {
        Enemey1 = (GameObject)Resources.Load("Prefabs/Enemy", typeof(GameObject));
        Enemey2 = (GameObject)Resources.Load("Prefabs/PlayerDestroyer", typeof(GameObject));
        Enemy1_M = Enemey1.GetComponent<EnemyMovment>();
        // Only the first PlayerPosition among Enemy's children is tuned, while every one under
        // PlayerDestroyer is.
        Enemy1_P = Enemey1.GetComponentInChildren<PlayerPosition>();
        Enemy2_M = Enemey2.GetComponent<EnemyMovment>();
        Enemy2_P = Enemey2.GetComponentsInChildren<PlayerPosition>();
        povecajDmg = transform.GetComponent<DetroyPlayer>();
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = ("Score:" + score);
        float t = Time.time - startTime;
        // Example: t = 125.5 gives "2" and "5.50", shown as "2:5.50".
        string minuti = ((int)t / 60).ToString();
        string sekunde = (t % 60).ToString("f2");
        timerText.text = minuti + ":" + sekunde;
        // Each time the score reaches the threshold, the threshold moves up 1000, one step per
        // frame; a score jumping from 900 to 2500 steps up on two consecutive frames.
        if (score >= granicaTeskoce)
        {
            granicaTeskoce += 1000;
            OtezajEnemy1();
            OtezajEnemy2();
        }
    }
    void OtezajEnemy1()
    {
        Enemy1_M.brzina += 1;
        Enemy1_M.brzinaSkretanja += 0.025f;
        // fireRate falls by 0.25 only while above 1, so from 2.5 it stops at 1.0 after six steps.
        if (Enemy1_P.fireRate > 1)
        {
            Enemy1_P.fireRate -= 0.25f;
        }
        Enemy1_P.fireDistance += 20;
        // Enemy damage to this player rises only here, not in OtezajEnemy2, and the Default
        // methods don't reset it.
        povecajDmg.takeDamg += 0.25f;

    }
    void OtezajEnemy2()
    {
        Enemy2_M.brzina += 1;
        Enemy2_M.brzinaSkretanja += 0.025f;
        for (int i = 0; i < Enemy2_P.Length; i++)
        {
            if (Enemy2_P[i].fireRate > 1)
            {
                Enemy2_P[i].fireRate -= 0.25f;
            }
            Enemy2_P[i].fireDistance += 20;
        }

    }
    /// <summary>
    /// Restores speed, turn rate, fire rate and range to fixed values, not to what the prefab held
    /// at Start.
    /// </summary>
    public void Enemy1Default()
    {
        Enemy1_M.brzina = 15f;
        Enemy1_M.brzinaSkretanja = 0.8f;
        Enemy1_P.fireRate = 2.5f;
        Enemy1_P.fireDistance = 150;
    }
    public void Enemy2Default()
    {
        Enemy2_M.brzina = 15f;
        Enemy2_M.brzinaSkretanja = 0.8f;
        for (int i = 0; i < Enemy2_P.Length; i++)
        {

            Enemy2_P[i].fireRate = 2.5f;
            Enemy2_P[i].fireDistance = 150;
        }
    }


}
