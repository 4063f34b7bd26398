/*
 * Homing enemy projectile: each frame it turns part of the way toward the object named "Igrac",
 * then moves along its new forward, and it destroys itself on touching a collider tagged "Player".
 */
using UnityEngine;

public class EnemyLaserNadji : MonoBehaviour
{
    GameObject player;
    Transform igrac;
    public float brzina = 10f;
    public float brzinaSkretanja = 0.5f;
    
    void Start()
    {
        player = GameObject.Find("Igrac");
        igrac = player.transform;
        if (igrac == null) { return; }




    }

    // Update is called once per frame
    void Update()
    {
        Skreni();
        Kreni();




    }

    void Skreni()
    {
        Vector3 direction = igrac.position - transform.position;
        Quaternion rotationAngle = Quaternion.LookRotation(direction);
        // The Slerp fraction brzinaSkretanja × deltaTime turns it only part way per frame; at 0.5
        // and 60 fps that is about 0.8% of the remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotationAngle, brzinaSkretanja * Time.deltaTime);

    }

    void Kreni()
    {
        transform.position += transform.forward * brzina * Time.deltaTime;
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            Destroy(this.gameObject);
        }
    }
}
