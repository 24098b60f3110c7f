/*
 * Gates a chain of triggers: entering enables nextCol; leaving disables previousCol and this
 * object's own BoxCollider.
 */
using UnityEngine;

public class LoopDetector : MonoBehaviour 
{
	public Collider nextCol;
	public Collider previousCol;
	// Use this for initialization
	void Start () 
	{
		
	}


	void OnTriggerEnter (Collider col)
	{
		nextCol.enabled = true;
	}

	void OnTriggerExit (Collider col)
	{
		
		previousCol.enabled = false;
		this.GetComponent<BoxCollider>().enabled = false;
	}
}
