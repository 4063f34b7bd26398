/*
 * A pickup that adds 10 shields to the player's DetroyPlayer when the Player touches it and shows
 * an effect. It then hides itself and destroys itself and the effect 2.1 seconds later. If nobody
 * collects it, it disappears after 30 seconds.
 */
using UnityEngine;

public class StitoviPowerUp : MonoBehaviour
{
    GameObject powerUpEfekat;
    float stitoviHeal = 10;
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
            StartCoroutine(Stitovi(other));

        }
    }

    private System.Collections.IEnumerator Stitovi(Collider igrac)
    {
        powerUpEfekat = (GameObject)Resources.Load("Prefabs/PlasmaExplosionEffect", typeof(GameObject));

        GameObject go = Instantiate(powerUpEfekat, transform.position, transform.rotation);
        DetroyPlayer getStitove = igrac.GetComponent<DetroyPlayer>();
        // Shields are raised up to their maximum of 100, so 95 becomes 100.
        if (getStitove.stitovi != 100)
        {
            getStitove.stitovi = Mathf.Min(getStitove.stitovi + stitoviHeal, 100);
        }


        // Disabling the collider stops a second pickup during the wait, and CancelInvoke keeps the
        // 30-second timer from destroying the pickup early.
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<Collider>().enabled = false;
        CancelInvoke();
        yield return new WaitForSeconds(2.1f);
        Destroy(gameObject);
        Destroy(go);

    }
}
