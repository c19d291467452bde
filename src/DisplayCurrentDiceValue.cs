/*
 * Reads a die's top face. Every frame it casts a ray straight up from the die, hitting only
 * diceLayerMaskValue layers, and copies the hit collider's DiceValue.diceValue into value, which
 * Dices reads once the die sleeps.
 */
using UnityEngine;

public class DisplayCurrentDiceValue : MonoBehaviour {
	public string value;
	public LayerMask diceLayerMaskValue;
	private bool rollComplete;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		// A miss leaves value unchanged.
		if (Physics.Raycast (transform.position, Vector3.up, out hit, Mathf.Infinity, diceLayerMaskValue)) {
			value = hit.collider.GetComponent<DiceValue>().diceValue;
		}

		if(gameObject.GetComponent<Rigidbody>().IsSleeping() && !rollComplete) {
		}
		else if(!gameObject.GetComponent<Rigidbody>().IsSleeping()) {
			rollComplete = false;
		}

	}

	void OnCollisionEnter(Collision collision) {
		foreach (ContactPoint contact in collision.contacts) {  
			Debug.DrawRay (contact.point, contact.normal, Color.white);  
		}
		if(collision.relativeVelocity.magnitude > 3) {
		}
	    
	}
}
