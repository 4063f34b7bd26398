/*
 * Makes an enemy gun fire projectiles at the player. Each frame it fires only if it faces the
 * player, the cooldown is over and the player is within fireDistance; firing clears opucaj, and
 * the Hladjenje coroutine sets it again after fireRate seconds.
 */
using System.Collections;
using UnityEngine;

public class PlayerPosition : MonoBehaviour
{
    GameObject player;
    Transform igrac;
    public GameObject MetakPojavljanje;
    public float fireRate = 1.5f;
    public float fireDistance = 120f;
    GameObject Laser;
    float checkDistancu;
    bool opucaj = true;
    public ParticleSystem pucaj;
    // Use this for initialization
    void Start()
    {
        Laser = (GameObject)Resources.Load("Prefabs/enemymetak", typeof(GameObject));
        player = GameObject.Find("Igrac");
        if (player == null) { return; }
        igrac = player.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (Naprijed() && opucaj && JesamLiuDistanci()) { Pucaj(); }
    }
    bool Naprijed()
    {
        // The vector runs from the player to this gun, so an angle over 90 degrees with forward
        // means forward points back toward the player's side; aiming straight at the player gives
        // 180.
        Vector3 direction = transform.position - igrac.position;
        float ugao = Vector3.Angle(transform.forward, direction);
        if (Mathf.Abs(ugao) > 90f && Mathf.Abs(ugao) < 270f)
        {
            return true;
        }
        else
        {
            return false;
        }


    }
    void Pucaj()
    {
        StartCoroutine("Hladjenje");
        GameObject metakNest = Instantiate(Laser, MetakPojavljanje.transform.position, MetakPojavljanje.transform.rotation);
        pucaj.Play();
        // Each projectile is removed after 2.5 seconds if nothing removes it first.
        Destroy(metakNest, 2.5f);
        opucaj = false;
    }
    IEnumerator Hladjenje()
    {
        // fireRate is read when the wait starts, so a change applies from the next shot.
        yield return new WaitForSeconds(fireRate);
        opucaj = true;
    }
    bool JesamLiuDistanci()
    {
        checkDistancu = Vector3.Distance(player.transform.position, transform.position);
        if (checkDistancu <= fireDistance)
        {
            return true;
        }
        return false;
    }
}
