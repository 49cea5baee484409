/*
 * Declares a public cube reference and a private renderer field, with no behaviour.
 */
using UnityEngine;


public class ClassTest : MonoBehaviour {
	public GameObject cube;
	Renderer renderere ;
}
