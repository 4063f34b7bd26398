/*
 * Gives an enemy health that drops by the player's Pucanje damage on each "Laser" trigger; at zero
 * it destroys its parent object, spawns an explosion and adds points to the player's score.
 */
using UnityEngine;

public class IsDead : MonoBehaviour
{

    GameObject sistem;
    Vector3 pozicija;
    bool jelUmro;
    GameObject player;
    HighScorePonasanje pointsScript;
    Pucanje pucanjeSkripta;
    public float health = 15f;
    public float points = 100f;
    void Start()
    {
        player = GameObject.Find("Igrac");
        if (player == null) { return; }

        pointsScript = player.GetComponent<HighScorePonasanje>();
        pucanjeSkripta = player.GetComponent<Pucanje>();
    }


    void Update()
    {
        // The position is saved before Destroy, and Destroy takes effect at the end of the frame,
        // so the rest of this line still runs; jelUmro must be true before Eksplozija, which
        // checks it.
        if (health <= 0) { pozicija = transform.position; Destroy(gameObject.transform.parent.gameObject); jelUmro = true; Eksplozija(); pointsScript.score += points;}

    }
    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Laser")
        {
            Dmg();
            
        }
    }
    void Eksplozija()
    {
        if (jelUmro == true)
        {
            sistem = (GameObject)Resources.Load("Prefabs/BigExplosionEffect", typeof(GameObject));
            GameObject eksplozija = Instantiate(sistem, pozicija, Quaternion.identity);

            // The explosion object is removed after 4 seconds.
            Destroy(eksplozija, 4f);
        }
    }

    public void Dmg()
    {
        
        health -= pucanjeSkripta.kolicinaDmg;
    }
}
