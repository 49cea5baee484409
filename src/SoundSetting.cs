using UnityEngine;

/// <summary>
/// Holds no settings and has no behaviour.
/// </summary>
public class SoundSetting : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
