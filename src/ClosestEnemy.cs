/*
 * Draws a line each frame from the pocetak transform to the nearest object tagged "Enemy", using
 * this object's LineRenderer. Update sets the start point, lets NajbliziEnemy choose kraj, and
 * only then sets the end point, so kraj is always chosen before it is read.
 */
using UnityEngine;

public class ClosestEnemy : MonoBehaviour
{
    LineRenderer line;
    public Transform pocetak;
    Transform kraj;
    // Use this for initialization
    void Start()
    {
        line = GetComponent<LineRenderer>();
        line.startWidth = .1f;
        line.endWidth = .1f;
    }

    // Update is called once per frame
    void Update()
    {
        line.SetPosition(0,pocetak.position);
        NajbliziEnemy();
        line.SetPosition(1, kraj.position);

    }
    void NajbliziEnemy()
    {
        float najblizidistanca = Mathf.Infinity;
        GameObject trenutniEnemy = null;
        GameObject[] Enemyi = GameObject.FindGameObjectsWithTag("Enemy");
        foreach(GameObject go in Enemyi)
        {
            // Squared distance keeps the same ordering as true distance without a square root; it
            // is measured from this object, not from pocetak.
            float distanca = (go.transform.position - transform.position).sqrMagnitude;
            if(distanca<najblizidistanca)
            {
                najblizidistanca = distanca;
                trenutniEnemy = go;
            }
        }
        // With no Enemy-tagged object the line ends where it starts.
        kraj = trenutniEnemy != null ? trenutniEnemy.transform : pocetak;
    }
}
