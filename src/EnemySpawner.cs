/*
 * Repeatedly creates enemyPrefab at a random point near the object named "Igrac", first after
 * startSpwaner seconds and then every spwanTimer seconds. If the player isn't found at Start,
 * spawning never begins.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemyPrefab;
    public float spwanTimer = 12f;
    public float startSpwaner;
    GameObject player;
    Vector3 pozicijaSpwana;
    float spawnrange = 100;
    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Igrac");
        if (player == null) { return; }

        PocniSpawnat();
    }

    void PojaviEnemy()
    {
        // Each axis offset is drawn independently in ±100, so spawns fill a cube centred on the
        // player's current position.
        Vector3 rng = new Vector3(Random.Range(-spawnrange, spawnrange), Random.Range(-spawnrange, spawnrange), Random.Range(-spawnrange, spawnrange));
        pozicijaSpwana = player.transform.position + rng;
        Instantiate(enemyPrefab, pozicijaSpwana, Quaternion.identity);
    }
    void PocniSpawnat()
    {
        InvokeRepeating("PojaviEnemy", startSpwaner, spwanTimer);
    }
    void StopSpawning()
    {

        // CancelInvoke with no arguments stops every pending invoke on this component.
        CancelInvoke();
    }
}
