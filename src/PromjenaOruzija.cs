/*
 * A pickup that flips the player's firing mode and raises their damage. When the Player touches
 * it, Promjeni spawns an effect, calls PovecajDmg on the player's Pucanje and toggles Oruzje2 on
 * every Pucanje under the player. It then hides itself and waits before destroying itself and the
 * effect.
 */
using UnityEngine;

public class PromjenaOruzija : MonoBehaviour
{
    Pucanje[] pucaljke;
    GameObject powerUpEfekat;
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

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            StartCoroutine(Promjeni(other));

        }
        else
        {
            // Any other collider that enters removes the pickup 2 seconds later.
            Destroy(gameObject, 2f);
        }
    }

    private System.Collections.IEnumerator Promjeni(Collider igrac)
    {
        powerUpEfekat = (GameObject) Resources.Load("Prefabs/PlasmaExplosionEffect", typeof(GameObject));
        var eks = Instantiate(powerUpEfekat, transform.position, transform.rotation);
        igrac.GetComponent<Pucanje>().PovecajDmg();

        pucaljke = igrac.gameObject.GetComponentsInChildren<Pucanje>();
        // Each pickup flips the mode, so two pickups restore it: true becomes false, then true
        // again.
        for (int i = 0; i < pucaljke.Length; i++)
        {
            if (pucaljke[i].Oruzje2 == true)
            {
                pucaljke[i].Oruzje2 = false;
            }
            else
            {
                pucaljke[i].Oruzje2 = true;
            }
        }

        // Hiding it and disabling its collider keeps the object alive for this coroutine while
        // blocking a second pickup.
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<Collider>().enabled = false;
        CancelInvoke();
        yield return new WaitForSeconds(2.1f);
        Destroy(gameObject);
        Destroy(eks);
    }
}
