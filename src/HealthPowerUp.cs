/*
 * Health pickup that removes itself after 30 seconds unless collected. On contact with a "Player"
 * collider it plays an effect, adds health, hides itself, and destroys itself and the effect 2.1
 * seconds later.
 */
using System.Collections;
using UnityEngine;

public class HealthPowerUp : MonoBehaviour
{
    GameObject powerUpEfekat;
    float GainHealth = 15;
    float timeDestoryItSelf = 30;
    void Start()
    {
        Invoke("Unisti", timeDestoryItSelf);
    }
    // The self-destroy is an invoke, so collecting the pickup can cancel it.
    void Unisti()
    {
        Destroy(this.gameObject);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(Health(other));
        }
    }
    IEnumerator Health(Collider igrac)
    {
        powerUpEfekat = (GameObject)Resources.Load("Prefabs/PlasmaExplosionEffect", typeof(GameObject));
        GameObject eks = Instantiate(powerUpEfekat, transform.position, transform.rotation);
        DetroyPlayer dobiHelth = igrac.GetComponent<DetroyPlayer>();
        // If adding 15 would pass maxHealth, the maximum grows by 15 instead and health stays put;
        // e.g. 90 of 100 becomes 90 of 115.
        float healthCheck = dobiHelth.health + GainHealth;
        if (healthCheck <= dobiHelth.maxHealth)
        {
            dobiHelth.health += GainHealth;
        }
        else { dobiHelth.maxHealth += GainHealth; }
        // Hiding the mesh and disabling the collider stop a second pickup while the effect plays
        // out.
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<Collider>().enabled = false;
        CancelInvoke();
        yield return new WaitForSeconds(2.1f);
        Destroy(this.gameObject);
        Destroy(eks);
    }
}
