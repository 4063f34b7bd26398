/*
 * Every 3 seconds, starting at once, spawns one of four power-up prefabs loaded from Resources at
 * a random point within ±50 units per axis of "Igrac". Each prefab has the same chance, and
 * nothing here limits how many exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUpSpawner : MonoBehaviour
{
    List<GameObject> powerUpovi;
    GameObject player;
    Vector3 pozicijaSpwana;
    float spawnrange = 50;
    float spwanTime = 3;
    // Use this for initialization
    void Start()
    {
        powerUpovi = new List<GameObject>();
        powerUpovi.Add((GameObject)Resources.Load("Prefabs/ChangeWeponPowerUp", typeof(GameObject)));
        powerUpovi.Add((GameObject)Resources.Load("Prefabs/HealthPowerUp", typeof(GameObject)));
        powerUpovi.Add((GameObject)Resources.Load("Prefabs/StitoviHeal", typeof(GameObject)));
        powerUpovi.Add((GameObject)Resources.Load("Prefabs/SpeedUpPowerUp", typeof(GameObject)));


        player = GameObject.Find("Igrac");
        // Without the player, the repeating spawn is never scheduled.
        if (player == null) { return; }
        StartSpawning();
    }

    void StartSpawning()
    {

        // A zero delay means the first power-up appears at start.
        InvokeRepeating("PojaviSpwan", 0f, spwanTime);

    }
    void PojaviSpwan()
    {
        Vector3 rng = new Vector3(Random.Range(-spawnrange, spawnrange), Random.Range(-spawnrange, spawnrange), Random.Range(-spawnrange, spawnrange));
        pozicijaSpwana = player.transform.position + rng;
        // The integer Random.Range excludes its upper bound, so the index is 0–3.
        Instantiate(powerUpovi[Random.Range(0, powerUpovi.Count)], pozicijaSpwana, Quaternion.identity);
    }
}
