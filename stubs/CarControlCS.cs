// Stand-in for the car asset's controller: drives its object forward along z at maxSpeed
// units per second of game time, and nothing more.
using UnityEngine;

public class CarControlCS : MonoBehaviour
{
    public float maxSpeed;

    void Update()
    {
        transform.Translate(0, 0, maxSpeed * Time.deltaTime);
    }
}
