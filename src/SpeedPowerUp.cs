/*
 * A pickup that boosts PlayerMomvment speed and turning for 10 seconds when the Player touches it,
 * then removes itself and its effect. If nobody collects it, it disappears after 30 seconds.
 */
using UnityEngine;

public class SpeedPowerUp : MonoBehaviour
{
    GameObject powerUpEfekat;
    float powerUpBrzina = 50f;
    float poerUpRotacija = 30f;
    float vrijemeEfekta = 10;
    float timeDestoryItSelf = 30f;
    void Start()
    {
        Invoke("Unisti", timeDestoryItSelf);
    }
    // The self-destroy is an invoke, so collecting the pickup can cancel it.
    void Unisti()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            StartCoroutine(Speed(other));
        }
    }

    private System.Collections.IEnumerator Speed(Collider igrac)
    {
        powerUpEfekat = (GameObject)Resources.Load("Prefabs/PlasmaExplosionEffect", typeof(GameObject));

        GameObject go = Instantiate(powerUpEfekat, transform.position, transform.rotation);
        PlayerMomvment brzinaPovecaj = igrac.GetComponent<PlayerMomvment>();
        // Example: brzinaBroda 20 becomes 70 and brzinaSkretanja rises by 30, then both drop back
        // by the same amounts after the wait.
        brzinaPovecaj.brzinaBroda += powerUpBrzina;
        brzinaPovecaj.brzinaSkretanja += poerUpRotacija;

        // The pickup is hidden rather than destroyed because destroying it would stop the
        // coroutine before the boost is undone.
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<Collider>().enabled = false;
        CancelInvoke();
        yield return new WaitForSeconds(vrijemeEfekta);
        brzinaPovecaj.brzinaBroda -= powerUpBrzina;
        brzinaPovecaj.brzinaSkretanja -= poerUpRotacija;
        Destroy(gameObject);
        Destroy(go);

    }
}
