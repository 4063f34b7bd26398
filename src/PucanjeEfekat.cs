/*
 * Plays playShoot on each space press, the same key Pucanje fires on.
 */
using UnityEngine;

public class PucanjeEfekat : MonoBehaviour
{
    public ParticleSystem playShoot;
    void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            playShoot.Play();
        }
    }
}
