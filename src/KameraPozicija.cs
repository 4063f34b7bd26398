/*
 * Follow camera that trails the ship's transform and keeps looking at it.
 */
using UnityEngine;

public class KameraPozicija : MonoBehaviour
{
    public Transform lokacijaBroda;
    public Vector3 distancaKamere = new Vector3(0f, 2f, -10);
    public float distancaPravo = 0.05f;
    Transform kamera;
    Vector3 velocity = Vector3.one;
    // Use this for initialization
    void Awake()
    {
        kamera = transform;
        

    }

    // LateUpdate is called once per frame
    void LateUpdate()
    {
        if (lokacijaBroda == null) { return; }

        // The offset is rotated by the ship, so (0, 2, -10) means 2 up and 10 behind in the ship's
        // own frame.
        Vector3 zeljenaPozicija = lokacijaBroda.position + (lokacijaBroda.rotation * distancaKamere);
        kamera.position = Vector3.SmoothDamp(kamera.position, zeljenaPozicija, ref velocity, distancaPravo);

        // Using the ship's up makes the camera roll with the ship; LateUpdate runs after the ship
        // has moved in Update.
        kamera.LookAt(lokacijaBroda, lokacijaBroda.up);
    }
}
