/*
 * Launcher for controlkey2 tables: a ball in its trigger is stored and inicio is set here and on
 * controlkey2; on a physics step where controlkey2.suelta is true it pushes the ball by -forcePS
 * on Z, plays its sound if idle and clears both flags.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Throw2 : MonoBehaviour {
	
	public float forcePS;
	public Rigidbody pelotica;
	public bool inicio;
	
	public bool suelta;
	
	public controlkey2 target;

	public Throw2() {	
	}

	// Use this for initialization
	public virtual void Start () {
		target=(controlkey2)(GameObject.Find ("tabla").GetComponent ("controlkey2"));
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	// Update is called once per frame
	public virtual void FixedUpdate () {
		if (inicio && target.suelta) {
			inicio=false;
			target.inicio=false;
			pelotica.AddForce(0,0,-forcePS);
			if (!(audio.isPlaying)) {audio.Play();}
		}
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		
		if (other!=null) {
			pelotica=other.rigidbody;
			inicio=true;
			target.inicio=true;
			}
		
	}
	
	/// <summary>
	/// Re-arms inicio every step the ball stays inside, so while suelta is held the push repeats
	/// until the ball leaves.
	/// </summary>
	public virtual void OnTriggerStay(Collider other) {
		
		if (other!=null) {
			pelotica=other.rigidbody;
			inicio=true;
			target.inicio=true;
			}
		
	}
	
	public virtual void Main() {
	}
}
