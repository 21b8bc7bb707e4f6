using System;
using UnityEngine;

[Serializable]
public class puntos3cajas : MonoBehaviour {
	public controlkey3 target;
	public int puntos;
	// Use this for initialization
	void Start () {
		target=(controlkey3)GameObject.FindWithTag("tabla").GetComponent("controlkey3");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter (Collision collision){
		// Scores only on impacts faster than 100. Exactly 100 does not count.
		if(!(collision.relativeVelocity.magnitude <= 100))
			target.score=target.score+this.puntos;
	}
}
