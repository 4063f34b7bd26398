/*
 * Fires on each space press: with Oruzje2 true it raycasts and spawns an impact effect, otherwise
 * it launches a Laser projectile. PromjenaOruzija toggles Oruzje2 and calls PovecajDmg.
 */
using UnityEngine;

public class Pucanje : MonoBehaviour
{
    public GameObject MetakPojavljanje;
    public GameObject Laser;
    public float SilaNaprijed;
    public float kolicinaDmg = 5f;
    public bool Oruzje2 = true;
    GameObject impactEfekat;
    public float range = 300f;

    private void Start()
    {
        impactEfekat = (GameObject)Resources.Load("Prefabs/Flare", typeof(GameObject));
    }

    void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            if (Oruzje2 == true)
            {
                Shoot();
            }
            else
            {
                GameObject raketa = Instantiate(Laser, MetakPojavljanje.transform.position, MetakPojavljanje.transform.rotation);
                // The projectile is turned 90 degrees about its left axis, but the push uses this
                // object's forward, not the spawn point's; it is destroyed after 3 seconds.
                raketa.transform.Rotate(Vector3.left * 90f);
                Rigidbody rd = raketa.GetComponent<Rigidbody>();
                rd.AddForce(transform.forward * SilaNaprijed);
                Destroy(raketa, 3);
            }

        }
    }

    void Shoot()
    {
        RaycastHit hit;
        // Reaches up to range units. A hit on an IsDead target calls Dmg, and every hit gets a
        // 2-second impact effect facing along the surface normal.
        if (Physics.Raycast(MetakPojavljanje.transform.position, MetakPojavljanje.transform.forward, out hit, range))
        {
            IsDead neprijatelj = hit.transform.GetComponent<IsDead>();
            if (neprijatelj != null)
            {
                neprijatelj.Dmg();
            }

            GameObject impactGO = Instantiate(impactEfekat, hit.point, Quaternion.LookRotation(hit.normal));
            Destroy(impactGO, 2f);
        }
    }

    public void PovecajDmg()
    {
        kolicinaDmg++;
    }
}
