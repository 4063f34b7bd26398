/*
 * Flies an enemy ship forward and steers it each frame, avoiding obstacles when any of four
 * forward raycasts hits and otherwise turning toward the object named "Igrac". Kreni moves first
 * and PathFinding then picks the turn, so each turn affects the next frame's movement.
 */
using UnityEngine;

public class EnemyMovment : MonoBehaviour
{
    GameObject player;
    Transform igrac;
    public float brzina = 10f;
    public float brzinaSkretanja = 0.5f;
    public float DitekcijLijevoDole = 20f;
    public float DitekcijaDesnoGore = 25f;
    public float rayCastOffset = 4.5f;
    public float kolikoRotirat = 50f;
    public ParticleSystem motor;
    void Start()
    {
        player = GameObject.Find("Igrac");
        igrac = player.transform;
        if (player == null) { return; }
    }

    // Update is called once per frame
    void Update()
    {
        Kreni();
        PathFinding();
    }

    void Skreni()
    {
        Vector3 direction = igrac.position - transform.position;
        Quaternion rotationAngle = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotationAngle, brzinaSkretanja * Time.deltaTime);

    }
    void Kreni()
    {
        transform.position += transform.forward * brzina * Time.deltaTime;
        motor.Play();
    }
    void PathFinding()
    {
        RaycastHit hit;
        Vector3 izmjenaRotacije = Vector3.zero;
        // The four ray origins sit rayCastOffset units left, right, above and below the ship, and
        // every ray goes along its forward.
        Vector3 posLijevo= transform.position - transform.right * rayCastOffset;
        Vector3 posDesno= transform.position + transform.right * rayCastOffset;
        Vector3 posGore= transform.position + transform.up* rayCastOffset;
        Vector3 posDole = transform.position - transform.up* rayCastOffset;

        // Because of else-if, left outranks right and up outranks down; left and down use
        // DitekcijLijevoDole as range, right and up use DitekcijaDesnoGore.
        if (Physics.Raycast(posLijevo, transform.forward, out hit,DitekcijLijevoDole))
        {
            izmjenaRotacije += Vector3.right;
        }else if (Physics.Raycast(posDesno, transform.forward, out hit,DitekcijaDesnoGore))
        {
            izmjenaRotacije -= Vector3.right;
        }
        if (Physics.Raycast(posGore, transform.forward, out hit,DitekcijaDesnoGore))
        {
            izmjenaRotacije -= Vector3.up;
        }else if (Physics.Raycast(posDole, transform.forward, out hit,DitekcijLijevoDole))
        {
            izmjenaRotacije +=Vector3.up;
        }
        // Rotate takes local Euler angles, so left/right hits turn the ship about its local x axis
        // and up/down hits about its local y axis, at kolikoRotirat degrees per second. Example:
        // left and up both hit gives (1, -1, 0) × 50 × deltaTime.
        if(izmjenaRotacije!= Vector3.zero)
        {
            transform.Rotate(izmjenaRotacije *kolikoRotirat* Time.deltaTime);
        }
        else
        {
            // Only when no ray hits does the ship home on the player.
            Skreni();
        }
    }
    
}
