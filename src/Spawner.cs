/*
 * Spawns one candy as a child of this object each time a Destroyer-tagged collider enters its
 * trigger. A random index picks one of seven cases, good or bad. Each case sets its own scale,
 * rotation and small position offset after creating the candy at the spawner's position.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

	public GameObject  goodCandy;
	public GameObject  goodCandy1;
	public GameObject  goodCandy2;


	public GameObject  badCandy;
	public GameObject  badCandy1;
	public GameObject  badCandy2;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col){
		
		if (col.tag == "Destroyer") {
			
			// Random.Range with int arguments excludes the upper bound, so i runs from 0 to 6.
			// Every value matches exactly one case, which gives good candy three chances in seven
			// and bad candy four.
			int i = Random.Range (0, 7);
			if (i == 0) {
				GameObject goodTemp = Instantiate (
					goodCandy,
					transform.position,
					Quaternion.identity)
					as GameObject;
				// The candy is created with identity rotation, so Rotate here gives its final
				// orientation rather than adding to the prefab's own.
				goodTemp.transform.localScale = new Vector3(2.1f,2.2f,2);
				goodTemp.transform.Rotate(90,-47.56f,0);
				// Parenting keeps the world position, rotation and scale just set. The next line
				// then shifts the candy 0.3 along x and back 0.3 along z in world space.
				goodTemp.transform.parent = transform;
				goodTemp.transform.position = new Vector3(transform.position.x+0.3f,
				                                          transform.position.y,
				                                          transform.position.z-0.3f);
			}
			if (i == 1) {
				GameObject goodTemp = Instantiate (
					goodCandy1,
					transform.position,
					Quaternion.identity)
					as GameObject;
				goodTemp.transform.localScale = new Vector3(
					0.9f,
					0.8f,
					1);
				// Unlike case 0, no position offset follows, so this candy stays at the spawner's
				// position.
				goodTemp.transform.Rotate(90,0,0);
				goodTemp.transform.parent = transform;


			}
			if (i == 2) {
				GameObject goodTemp = Instantiate (
					goodCandy2,
					transform.position,
					Quaternion.identity)
					as GameObject;
				goodTemp.transform.localScale = new Vector3(1.1f,1,1);
				goodTemp.transform.Rotate(90,0,0);
				goodTemp.transform.parent = transform;

			
			}
			if (i == 3) {
				GameObject badTemp = Instantiate (
					badCandy,
					transform.position,
					Quaternion.identity)
					as GameObject;
				badTemp.transform.localScale = new Vector3(1.1f,1,1);
				badTemp.transform.Rotate(270,220,0);
				badTemp.transform.parent = transform;
				badTemp.transform.position = new Vector3(transform.position.x,
				                                         transform.position.y,
				                                         transform.position.z-0.2f);

			}
			if (i == 4) {
				GameObject badTemp = Instantiate (
					badCandy1,
					transform.position,
					Quaternion.identity)
					as GameObject;
				badTemp.transform.localScale = new Vector3(1,
				                                           0.9f,1);
				badTemp.transform.Rotate(270,180,0);
				badTemp.transform.parent = transform;
				badTemp.transform.position = new Vector3(transform.position.x-0.2f,
				                                         transform.position.y,
				                                         transform.position.z-0.1f);
				
			}
			if (i == 5) {
				GameObject badTemp = Instantiate (
					badCandy2,
					transform.position,
					Quaternion.identity)
					as GameObject;
				// Scaled to 4 on every axis, far larger than any other case.
				badTemp.transform.localScale = new Vector3(
					4,
					4,
					4);
				badTemp.transform.Rotate(270,180,0);
				badTemp.transform.parent = transform;
				badTemp.transform.position = new Vector3(transform.position.x-0.1f,
				                                         transform.position.y,
				                                         transform.position.z-0.2f);
			}
			// Reuses the badCandy prefab from case 3, but smaller, turned 90 instead of 270 on x
			// and offset differently. As a result, badCandy appears twice as often as badCandy1 or
			// badCandy2.
			if (i == 6) {
				GameObject badTemp = Instantiate (
					badCandy,
					transform.position,
					Quaternion.identity)
					as GameObject;
				badTemp.transform.localScale=new Vector3(0.7f,0.6f,1);
				badTemp.transform.Rotate(90,0,0);
				badTemp.transform.parent = transform;
				badTemp.transform.position = new Vector3(transform.position.x+0.05f,
				                                         transform.position.y,
				                                         transform.position.z-0.2f);
			}


		}



	}//end of on trigger eenter
}
