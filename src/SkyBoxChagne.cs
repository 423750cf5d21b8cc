using UnityEngine;

public class SkyBoxChagne : MonoBehaviour {
    GameManager ma;
    public Material[] matr;
    Renderer rand;
	// Use this for initialization
	void Start () {
        ma = GameObject.Find("GameManager").GetComponent<GameManager>();
	    rand = GetComponent<Renderer>();

	}
	
	// Update is called once per frame
	void Update () {
        // Sky n uses matr[n - 1], so matr needs nine materials; any other sky value leaves the
        // material unchanged. Reassigned every frame, so a level choice shows at once.
        if (ma.sky == 1)
        {
            rand.material = matr[0];
        }
        else if (ma.sky == 2)
        {
            rand.material = matr[1];
        }
        else if (ma.sky == 3)
        {
            rand.material = matr[2];
        }
        else if (ma.sky == 4)
        {
            rand.material = matr[3];
        }
        else if (ma.sky == 5)
        {
            rand.material = matr[4];
        }
        else if (ma.sky == 6)
        {
            rand.material = matr[5];
        }
        else if (ma.sky == 7)
        {
            rand.material = matr[6];
        }
        else if (ma.sky == 8)
        {
            rand.material = matr[7];
        }
        else if (ma.sky == 9)
        {
            rand.material = matr[8];
        }
    }
}
