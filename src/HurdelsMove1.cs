/*
 * Makes the same half-second, 10 units per second oscillation along local y as the upward-starting
 * hurdle script, but this one starts moving down. Two such objects started on the same frame
 * therefore move in opposite directions.
 */
using UnityEngine;

public class HurdelsMove1 : MonoBehaviour {

    float timer;
    bool movingDown = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime * 5;

        if (timer >= 2.5f)
        {

            if (movingDown)
            {
                movingDown = false;
            }
            else
                movingDown = true;


            timer = 0;
        }
	
        if(movingDown)
            transform.Translate(0, -10 * Time.deltaTime, 0);
        else
            transform.Translate(0, 10 * Time.deltaTime, 0);
	}
}
