using UnityEngine;
using System;

[System.Serializable]
public class Throw3 : MonoBehaviour {
	
	public Rigidbody pelotica;
	public bool inicio;
	public bool suelta;
	public controlkey3 target;

	public Throw3() {	
	}

	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	// Update is called once per frame
	public virtual void FixedUpdate () {
		if (inicio && suelta) {
			inicio=false;
			// Applies a 0.001 impulse along +x and plays the clip, once per arming.
			pelotica.AddForce(0.001f,0,0,ForceMode.Impulse);
			
			audio.PlayOneShot(audio.clip);
		}
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		
		if (other!=null) {
			// Entry records the body and arms the launch.
			pelotica=other.rigidbody;
			inicio=true;
			}
		
	}
	
	public virtual void Main() {
	}
}
