/*
 * Adds a random push to its ball each frame once it has gone 3 seconds without moving faster than
 * 2 while the tabla controller is idle, on its HUD screen and not launching.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Pelotaquieta1 : MonoBehaviour {
	public controlkey tar;
	public int cacas;

	public Pelotaquieta1() {
	}

	public virtual void Main() {
	}

	// Use this for initialization
	public virtual void Start () {
		// Starts cacas 100 above its serialized value, which delays the first push unless Update
		// resets it sooner.
		cacas+=100;
		tar=(controlkey)(GameObject.Find ("tabla").GetComponent ("controlkey"));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if (!tar.pulsao && tar.opts==0 && tar.target.inicio==false) {
			if (this.rigidbody.velocity.magnitude>2)
				cacas=(int)Time.time;
		} else {cacas=(int)Time.time;}
		
		if (Time.time>cacas+3) {
			this.rigidbody.AddForce(UnityEngine.Random.value*10-5,0,-UnityEngine.Random.value*5);		
		}
		
	}
}
