using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Owns score, taps, pause, sound and game-over panels for the play scene.
/// </summary>
public class GameManager : MonoBehaviour {
	public int score;
	public Text scoreText;
	public bool pausePressed;
	public bool isGameOver;
	public bool isGameOverTwo;
	public GameObject pausePannel;
	public GameObject gameOverPannel;
	public GameObject howTo;
	public GameObject pauseButton;
	public GameObject score1;
	public GameObject score2;
	public GameObject SoundOffButton;
	public GameObject SoundOnButton;
	bool gameOverTrue;
	public GameObject yellowBulb;
	public GameObject redBulb;
	public GameObject yellowBulbTwo;
	public GameObject redBulbTwo;
	public AudioSource audio_M;
	public AudioClip sound;
	bool isRotate;
	// Use this for initialization
	void Start () {
		howTo.SetActive (false);
		// The tutorial overlay shows only on the very first run; the "HowTo" key marks that it has
		// been shown.
		if (!PlayerPrefs.HasKey("HowTo")) {
			
			howTo.SetActive (true);
			PlayerPrefs.SetInt("HowTo",1);
			Debug.Log("Played Once");	
		} 

		// Resets time scale because pause and SpawnCheck leave it at 0 across a scene reload.
		Time.timeScale = 1;
		gameOverTrue = false;
		isGameOver = false;
		isGameOverTwo = false;

		yellowBulb.SetActive (true);
		yellowBulbTwo.SetActive (true);
		redBulb.SetActive (false);
		redBulbTwo.SetActive (false);
		audio_M =gameObject.GetComponent<AudioSource>();

	}

	// Update is called once per frame
	void Update () {

		// Any tap hides the tutorial, and the same tap can still score below.
		if (Input.GetMouseButtonDown (0)) {
			if (howTo.activeInHierarchy) {
				howTo.SetActive (false);
			}
			
		} 
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// Only colliders within 100 units of the camera can be tapped.
			if (Physics.Raycast (ray, out hit, 100.0f)) {
				
				// Taps score nothing while paused or once the game is over.
				if (hit.collider.tag == "SourCandy" && !pausePressed && !isGameOver && !isGameOverTwo) {
					audio_M.PlayOneShot(sound);
					Debug.Log("sour candy clicked");
					// The candy's collider is on a child, so its FuseControll is looked up on the
					// parent.
					hit.collider.gameObject.GetComponentInParent(typeof(FuseControll)).SendMessage("SetAnim");
					// A candy that is spinning away can't be tapped again.
					hit.collider.enabled = false;
						score ++;
						// The running score is saved on every tap so game over can compare it with
						// the best.
						PlayerPrefs.SetInt("LocalScore",score);
						scoreText.text = "" + score;
					
				}
				
				
			}//end of if
			
		}//end of if
		
		// gameOverTrue makes each game-over branch run only once, and whichever fires first blocks
		// the other.
		if ((isGameOver || isGameOverTwo) && !gameOverTrue) {
			// Whichever line ends the game, the best score is written only when beaten; LocalScore
			// is reset only then.
			if (PlayerPrefs.GetInt ("LocalScore") > PlayerPrefs.GetInt ("TotalScore")) {
				PlayerPrefs.SetInt ("TotalScore", PlayerPrefs.GetInt ("LocalScore"));
				PlayerPrefs.SetInt ("LocalScore", 0);
			
			} 
		}
		if (isGameOver && !gameOverTrue) {
			redBulb.SetActive(true);
			Debug.Log ("han g bhai i am in");
			gameOverPannel.SetActive (true);
			yellowBulb.SetActive (false);
			gameOverTrue = true;
		}
		if (isGameOverTwo && !gameOverTrue) {
			Debug.Log ("hrrrrrrrrr");
			gameOverPannel.SetActive (true);
			redBulbTwo.SetActive (true);
			yellowBulbTwo.SetActive (false);
			gameOverTrue = true;
			
		}


		
		
	}
	public void OnPausePressed(){
		pausePressed = true;
		pausePannel.SetActive (true);
		pauseButton.SetActive (false);
		score1.SetActive (false);
		score2.SetActive (false);
		
		// Time scale 0 freezes FixedUpdate movement and WaitForSeconds; Update still runs, and
		// taps on candies score nothing while pausePressed is set.
		Time.timeScale = 0;
	}
	
	public void OnResumePressed(){
		Time.timeScale = 1;
		pausePressed = false;
		pausePannel.SetActive (false);
		pauseButton.SetActive (true);
		score1.SetActive (true);
		score2.SetActive (true);
		
	}
	
	public void OnReplayPressed(){
		Application.LoadLevel (Application.loadedLevel);
	}
	public void OnHomePressed(){
		Application.LoadLevel ("Main Menue");
	}
	/// <summary>
	/// Mutes every sound through the global listener and swaps which button is visible.
	/// </summary>
	public void OnSoundPressed(){
		SoundOnButton.SetActive (false);
		SoundOffButton.SetActive (true);
		AudioListener.volume = 0;
		
	}
	public void OnSoundOffPressed(){
		AudioListener.volume=1;
		SoundOffButton.SetActive (false);
		SoundOnButton.SetActive (true);
	}
	public void OnRatePressed(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.jalralin.candycrash");
	}
	void OnGUI(){}
}
