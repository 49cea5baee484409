using UnityEngine;

/// <summary>
/// End-of-line trigger: a sour candy reaching it ends the game.
/// </summary>
public class SpawnCheck : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other){
		if (other.tag == "SourCandy") {
			// The tag of this trigger picks which game-over flag is set, and so which bulb turns red.
			if(gameObject.tag=="spawnerOne"){
			
				Debug.Log ("sour candy entered1 "+other.gameObject.name);
				GameObject.Find("GameManager").GetComponent<GameManager>().isGameOverTwo=true;

			}if(gameObject.tag=="spawner"){
				Debug.Log ("sour candy entered2");
				GameObject.Find("GameManager").GetComponent<GameManager>().isGameOver=true;
				
			}
			// Freezes play at once; GameManager.Update still runs and shows the panel.
			Time.timeScale = 0;
		}
		
	}//end of on trigger enter
}
