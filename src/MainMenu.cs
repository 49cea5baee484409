/*
 * Runs the main menu: it shows the best score saved under TotalScore, loads the game scene, opens
 * store pages, mutes or unmutes all audio, and shows a how-to panel that any left click hides.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainMenu : MonoBehaviour {
public GameObject soundOnButton;
public GameObject soundOffButton;
public GameObject musicOffButton;
public GameObject musicOnButton;
public GameObject howToPlay;
public Text score;
	// Use this for initialization
	void Start () {
		howToPlay.SetActive (false);
		// GetInt returns 0 when no game has saved TotalScore yet.
		score.text = "" + PlayerPrefs.GetInt ("TotalScore");
	}
	
	// Update is called once per frame
	void Update () {
if(Input.GetMouseButtonDown(0)){
		howToPlay.SetActive(false);
		}	
	}
	public void PlayButton(){
		Application.LoadLevel ("Roller Test"); 
	}
	public void RateButton(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.jalralin.candycrash");
	}
	public void MoreButton(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=galdarix"); 
	}
	public void SoundOnButton(){
		soundOnButton.SetActive (false);
		soundOffButton.SetActive(true);
		// AudioListener.volume is global, so this mutes every audio source until SoundOffButton
		// restores it to 1.
		AudioListener.volume = 0;
	}
	public void SoundOffButton(){
		soundOnButton.SetActive (true);
		soundOffButton.SetActive(false);
		AudioListener.volume = 1;
	}
	public void HowToPlay(){
		howToPlay.SetActive (true);
	}
}
