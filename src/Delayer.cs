using UnityEngine;
using System;

[System.Serializable]
public class Delayer : MonoBehaviour {
	public controlkey2 target;
	public int counter;
	
	public Delayer() {
	}

	// Use this for initialization
	public virtual void Start () {
		target=(controlkey2)GameObject.FindWithTag("tabla").GetComponent("controlkey2");
		counter=0;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	// Update is called once per frame
	public virtual void FixedUpdate () {
		// Counts down one per physics step, only while controlkey2.inicio is false, and stops at
		// 0.
		if (counter>0 && !target.inicio) {
			counter-=1;
		}
	}
}
