/*
 * Flies the player ship with forward thrust only, plus yaw and pitch from input axes.
 */
using UnityEngine;

public class PlayerMomvment : MonoBehaviour
{
    Transform brod;
    public float brzinaBroda = 100f;
    public float brzinaSkretanja = 60f;
    public ParticleSystem motor1;
    public ParticleSystem motor2;


    // Use this for initialization
    void Start()
    {
        brod = transform;

    }

	void Update()
    {
        // Only positive Vertical input moves the ship and runs the engine particles, and speed
        // scales with the axis value.
        if (Input.GetAxis("Vertical") > 0f)
        {
            motor1.Play();
            motor2.Play();
            brod.position += brod.forward * brzinaBroda * Time.deltaTime * Input.GetAxis("Vertical");
        }
        float rotacija = brzinaSkretanja * Time.deltaTime *Input.GetAxis("Horizontal");
        float nagib = brzinaSkretanja*Time.deltaTime* Input.GetAxis("Pitch");

        // Pitch is about the local x axis and yaw about the local y axis, at brzinaSkretanja
        // degrees per second at full input.
        brod.Rotate(nagib, rotacija, 0);
    }
          
    
}
