/*
 * Moves the object along its local y axis at 10 units per second and reverses direction every half
 * second, starting upward. The timer grows five times faster than real time, so it reaches 2.5
 * after 0.5 seconds, and each leg covers about 5 units.
 */
using UnityEngine;

public class HurdelsMove : MonoBehaviour {

    float timer;
    bool movingUp = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime*5;

        if (timer >= 2.5f)
        {

            if (movingUp)
            {
                movingUp = false;
            }
            else
                movingUp = true;


            timer = 0;
        }
	
        if(movingUp)
            transform.Translate(0, 10 * Time.deltaTime, 0);
        else
            transform.Translate(0, -10 * Time.deltaTime, 0);

	}
}
