/*
 * Player bullet that destroys itself on touching an "Enemy" collider.
 */
using UnityEngine;

public class MetakNestani : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            Destroy(this.gameObject);
        }
    }
}
