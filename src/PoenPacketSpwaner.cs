/*
 * Keeps one points packet in the level: whenever isPickedUp is true it places a new packet at a
 * random point within ±100 units per axis of "Igrac" and clears the flag. The flag starts true, so
 * the first packet appears on the first frame, and PointsPickUp sets it again after collection.
 */
using UnityEngine;

public class PoenPacketSpwaner : MonoBehaviour
{
    
    GameObject PacketPrefab;
    GameObject player;
    Vector3 pozicijaSpwana;
    float spawnrange = 100;
    public bool isPickedUp = true;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Igrac");
        PacketPrefab = (GameObject)Resources.Load("Prefabs/PaketPoena", typeof(GameObject));

        if (player == null) { return; }
    }

    // Update is called once per frame
    void Update()
    {
        if (isPickedUp)
        {
            Vector3 rng = new Vector3(Random.Range(-spawnrange, spawnrange), Random.Range(-spawnrange, spawnrange), Random.Range(-spawnrange, spawnrange));
            pozicijaSpwana = player.transform.position + rng;
            Instantiate(PacketPrefab, pozicijaSpwana, Quaternion.identity);
            isPickedUp = false;
        }
    }
}
