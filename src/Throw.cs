/*
 * Holds the rigidbody that last entered its trigger and, on the first physics step where both
 * inicio and suelta are true, gives it one push of -0.15 along Z and clears inicio.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Throw : MonoBehaviour {
	
	public Rigidbody pelotica;
	public bool inicio;
	
	public bool suelta;
	

	public Throw() {	
	}

	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void FixedUpdate () {
		if (inicio && suelta) {
			inicio=false;
			pelotica.AddForce(0,0,-0.15f);
		}
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		
		if (other!=null) {
			pelotica=other.rigidbody;
			}
		
	}
	
	public virtual void Main() {
	}
}
