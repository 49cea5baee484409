/*
 * Moves its object each physics step along multiplyPos. It speeds up by 0.5 each time the
 * GameManager score reaches 30 above a saved checkpoint. It also snaps roller11 or roller22 back
 * to its marker when this object enters a wall1 or wall2 trigger.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour {
	public Vector3 multiplyPos;
	int localScore;
	public GameObject roller1;
	public GameObject roller11;
	public GameObject roller2;
	public GameObject roller22;
	public GameObject roller1Pos;
	public GameObject roller11Pos;
	public GameObject roller2Pos;
	public GameObject roller22Pos;
	public GameManager gm;
	bool endcondition;
	bool endcondition1;
	bool endcondition2;
	bool endcondition3;

	private float speed =1;
	public float accelration = 1;
	public float maxSpeed = 30;
	// Use this for initialization
	void Start () {

		localScore = gm.score;
	}
	
	// Update is called once per frame
	void Update () {

	}
	void FixedUpdate(){
		transform.position += multiplyPos* Time.deltaTime * speed;
		// For example, with the checkpoint at 0, a score of 30 raises speed from 1 to 1.5 and
		// moves the checkpoint to 30, so the next raise comes at 60. The test needs an exact
		// match.
		if(gm.score==localScore + 30 && !endcondition){

			Debug.Log ("localScore = " + localScore);
			speed = speed + 0.5f;
			Debug.Log ("Speed =" + speed);
			localScore = gm.score;
			Debug.Log ("localScore = " + localScore);
			endcondition = true;
		}else{
			endcondition=false;
		}

	}//end of fixed update
	void OnTriggerEnter(Collider other){
		if (other.tag == "wall1") {
			roller11.transform.position = roller11Pos.transform.position;
		} if (other.tag == "wall2") {
			roller22.transform.position = roller22Pos.transform.position;
		}
		
	}//end of trigger enter
}
