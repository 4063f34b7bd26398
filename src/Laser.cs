/*
 * Draws a straight beam ahead of this object with its LineRenderer, redrawn every laserDownTime
 * seconds.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    LineRenderer lr;
    public float laserDownTime = 0.5f;
    public float maxDistanca = 100f;
    
    bool mozePucat;
    void Awake()
    {
        lr = GetComponent<LineRenderer>();
    }
    void Start()
    {
        lr.enabled = false;
        // The beam stays hidden for the first laserDownTime, until this invoke sets mozePucat.
        Invoke("IskljuciLaser", laserDownTime);
    }


    void Update()
    {
        pucajLaser(transform.position + transform.forward * maxDistanca);
    }
    /// <summary>
    /// The endpoints are fixed when it fires, from maxDistanca ahead back to this object, and stay
    /// put until the next firing; IskljuciLaser then hides the beam and rearms it, and the next
    /// Update fires again.
    /// </summary>
    public void pucajLaser(Vector3 pozicijaMete)
    {
        if (mozePucat)
        {
            lr.SetPosition(0, pozicijaMete);
            lr.SetPosition(1, transform.position);
            lr.enabled = true;
            mozePucat = false;
            Invoke("IskljuciLaser", laserDownTime);
        }
    }
    void IskljuciLaser()
    {
        lr.enabled = false;
        mozePucat = true;

    }
}
