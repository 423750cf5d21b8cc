/*
 * Ends a run when the car touches anything tagged Obstacle. It hides the playing panel, shows the
 * play-again panel, clears the shared sound flag, asks the ad object to show an interstitial, and
 * freezes time.
 */
using UnityEngine;

public class CarCollsion : MonoBehaviour {

	private GameManager ui;

	// Use this for initialization
	void Start () {
        ui = GameObject.Find("GameManager").GetComponent<GameManager>();
        GameObject.Find("admob").SendMessage("RequestInterstitial", SendMessageOptions.DontRequireReceiver);   
    }
	
	// Update is called once per frame
	void Update () {	
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Obstacle")
        {
            ui.playAgainPanel.gameObject.SetActive(true);
            ui.playingPanel.gameObject.SetActive(false);
            ui.soundBool = false;
            GameObject.Find("admob").SendMessage("ShowInterstitial", SendMessageOptions.DontRequireReceiver);
            // The time scale stays at zero until something sets it back to 1, such as
            // GameManager.playFunc after the scene reloads.
            Time.timeScale = 0;
        }

    }
    

}
