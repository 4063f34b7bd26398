/*
 * Same spawning scheme with a wider range and slower pace: enemyPrefab appears at a random point
 * within ±250 units per axis of "Igrac", first after 30 seconds and then every 30 seconds by
 * default.
 */
using UnityEngine;

public class EnemySpawner2 : MonoBehaviour
{
    public GameObject enemyPrefab;
    public float spwanTimer = 30f;
    public float startSpwaner = 30f;
    GameObject player;
    Vector3 pozicijaSpwana;
    float spawnrange = 250;
    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Igrac");
        // Without the player no repeating invoke is scheduled, so PojaviEnemy never reads a null
        // player.
        if (player == null) { return; }

        PocniSpawnat();
    }

    void PojaviEnemy()
    {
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

        // Stops the repeating spawn along with any other invoke on this component.
        CancelInvoke();
    }
}
