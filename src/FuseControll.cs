/*
 * Spins, tips and removes a tapped candy, or removes it at once when it meets a Hider trigger.
 * GameManager calls SetAnim by SendMessage to set isRotate. Update then spins the object while its
 * first child is tagged SourCandy, and FixedUpdate starts Popy, which destroys the object after
 * 0.3 seconds.
 */
using UnityEngine;
using System.Collections;
public class FuseControll : MonoBehaviour {

	GameObject sourCandy;
	public float speed = 100;
	public float thurst;
	bool isRotate;

	private Vector3 startpos;
	private Vector3 Endpos;
	
	

	void Start () {
		sourCandy = GameObject.FindGameObjectWithTag ("SourCandy");
		
		isRotate = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (isRotate == true && transform.childCount >0 && transform.GetChild (0).tag == "SourCandy") {
			transform.Rotate(0,3.5f,0);
			transform.GetComponent<Rigidbody>().isKinematic=false;
		
		}

		
	}
	void FixedUpdate(){
		if (isRotate) {
			// A new Popy starts on every physics step while isRotate holds, and the first one to
			// finish its wait destroys the object.
			StartCoroutine("Popy");
		}

	}
	void SetAnim(){

		isRotate = true;
		Debug.Log ("anim called");

	}
	IEnumerator Popy(){
		startpos = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
		Endpos = new Vector3 (2.71f, -0.42f, 1.31f);
		transform.Rotate(20,0,0);
		yield return new WaitForSeconds(0.3f);
		DestroyCandy ();
	}
	//Method for destroying the candies/ objects
	void DestroyCandy(){
	
		Destroy (transform.gameObject);
	}

	void OnTriggerEnter(Collider col){
		if (col.tag == "Hider"){
			Destroy (transform.gameObject);
		}

	}//end of on trigger enter
}
