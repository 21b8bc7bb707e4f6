/*
 * Adds puntos to the controlkey3 score on the tagged table when the tracked ball hits or enters
 * this object. Update looks the ball up by name while none is held, so a respawned ball is found
 * again once the old one is destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class puntos3 : MonoBehaviour {
	public controlkey3 target;
	public int puntos;
	public GameObject bola;
	// Use this for initialization
	void Start () {
		target=(controlkey3)GameObject.FindWithTag("tabla").GetComponent("controlkey3");

	}
	
	// Update is called once per frame
	void Update () {
		if (bola==null)
			bola=GameObject.Find("PelotaLvl3(Clone)");
	}
	
	void OnCollisionEnter (Collision other){		
		Debug.Log(this.gameObject.name);
		print(other.gameObject.name);
		if(bola==other.gameObject)
			target.score+=this.puntos;
	}
	
	void OnTriggerEnter (Collider other){
		Debug.Log(this.gameObject.name);
		print(this.gameObject.name);
		if(bola==other.gameObject)
			target.score+=this.puntos;
	}
}
