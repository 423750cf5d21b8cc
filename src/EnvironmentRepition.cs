/*
 * Keeps the road endless with three track pieces spaced 520 units apart along z. Each time the car
 * passes into a further piece, the oldest piece is destroyed and a new one is spawned ahead from
 * one of two prefabs, chosen at random. Start must create the first two pieces before Update
 * starts shifting them.
 */
using UnityEngine;

public class EnvironmentRepition : MonoBehaviour {

	GameObject previous;
	GameObject current;
	GameObject next;
    public GameObject obj;
    public GameObject obj2;
    Transform playerTransform;
    float pathDistance = 520f;
    int rand;
    int num = 1;

    // Use this for initialization
    void Start () {
		num = 1;
		instantiateStartPatch();
		previous = current;
        playerTransform = GameObject.Find("GreenRaceCar").transform;        
	}
	
	// Update is called once per frame
	void Update () {

		// Example: with num 1 the shift happens once the car passes z 545, and it spawns a piece
		// at 1040. With num 2 it next happens past z 1065.
		if (playerTransform.position.z > (num*pathDistance + 25))
		{
            // With int bounds, Random.Range excludes the maximum, so rand is 1 or 2 and one of the
            // branches below always runs.
            rand=  Random.Range(1,3);
            print(rand);
            Destroy(previous);
			num++;
			previous = current;
			current = next;

            if (rand == 1)
            {
                next = (GameObject)Instantiate(obj, new Vector3(0, 0, pathDistance * num), obj.transform.rotation);
            }
            else if(rand == 2)
            {
                next = (GameObject)Instantiate(obj2, new Vector3(0, 0, pathDistance * num), obj2.transform.rotation);
            }
            
        }
		
	}
	
	void instantiateStartPatch()
	{
		current=  (GameObject)Instantiate(obj, new Vector3(obj.transform.position.x, obj.transform.position.y, 0), obj.transform.rotation);
		next=  (GameObject)Instantiate(obj, new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z + pathDistance), obj.transform.rotation);
	}
	
	
}
