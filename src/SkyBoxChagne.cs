/*
 * Each frame, gives this object's renderer the material that matches GameManager.sky, so a sky
 * chosen in the level menu appears without either script calling the other. Sky values 1 to 9 map
 * to matr[0] to matr[8], and any other value leaves the current material in place.
 */
using UnityEngine;

public class SkyBoxChagne : MonoBehaviour {
    GameManager manager;
    public Material[] matr;
    Renderer rend;
	// Use this for initialization
	void Start () {
        // Needs an object named GameManager that carries that component. matr needs at least nine
        // materials so that every sky value from 1 to 9 has an entry.
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
	    rend = GetComponent<Renderer>();

	}
	
	// Update is called once per frame
	void Update () {
        if (manager.sky == 1)
        {
            rend.material = matr[0];
        }
        else if (manager.sky == 2)
        {
            rend.material = matr[1];
        }
        else if (manager.sky == 3)
        {
            rend.material = matr[2];
        }
        else if (manager.sky == 4)
        {
            rend.material = matr[3];
        }
        else if (manager.sky == 5)
        {
            rend.material = matr[4];
        }
        else if (manager.sky == 6)
        {
            rend.material = matr[5];
        }
        else if (manager.sky == 7)
        {
            rend.material = matr[6];
        }
        else if (manager.sky == 8)
        {
            rend.material = matr[7];
        }
        else if (manager.sky == 9)
        {
            rend.material = matr[8];
        }
    }
}
