/*
 * Pushes a stalled ball at random: cacas holds the exact last time it moved faster than 2 or
 * controlkey2 was pressed, off its HUD screen or launching, and 3 s later each frame adds an X
 * force in -5..5 and a Z force in -5..0.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Pelotaquieta2 : MonoBehaviour {
	public controlkey2 targ;
	public float cacas;
	public float ts;

	public Pelotaquieta2() {
	}

	public virtual void Main() {
	}

	// Use this for initialization
	public virtual void Start () {
		cacas=Time.time;
		targ=(controlkey2)GameObject.FindWithTag("tabla").GetComponent("controlkey2");
	}

	// Update is called once per frame
	public virtual void Update () {
		
		ts=Time.time;
		if (!targ.pulsao && targ.opts==0 && targ.inicio==false) {
			if (this.rigidbody.velocity.magnitude>2)
				cacas=Time.time;
		} else {cacas=Time.time;}
		
		if (Time.time>cacas+3) {
			this.rigidbody.AddForce(UnityEngine.Random.value*10-5,0,-UnityEngine.Random.value*5);		
		}
		
	}
}
