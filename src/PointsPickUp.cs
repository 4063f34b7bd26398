using System.Collections;
using UnityEngine;

/// <summary>
/// Points packet that, when a "Player" collider touches it, plays an effect, adds 100 to that
/// object's HighScorePonasanje score and hides itself. After 2.1 seconds it tells the spawner found
/// by the name "PoenPacketSpawner" to place the next packet, then destroys itself and the effect.
/// </summary>
public class PointsPickUp : MonoBehaviour
{
    GameObject powerUpEfekat;
    float packetPoeni = 100;
    GameObject spawnerPaketa;
    void Start()
    {
        spawnerPaketa = GameObject.Find("PoenPacketSpawner");
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(GetPoints(other));
        }
    }
    IEnumerator GetPoints(Collider igrac)
    {
        powerUpEfekat = (GameObject)Resources.Load("Prefabs/PlasmaExplosionEffect", typeof(GameObject));
        GameObject eks = Instantiate(powerUpEfekat, transform.position, transform.rotation);
        HighScorePonasanje poeni = igrac.GetComponent<HighScorePonasanje>();
        poeni.score += packetPoeni;
        // Disabling the collider stops a second award during the wait.
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(2.1f);
        spawnerPaketa.GetComponent<PoenPacketSpwaner>().isPickedUp = true;
        Destroy(this.gameObject);
        Destroy(eks);
    }
}
