using System;
using UnityEngine;

[Serializable]
public class puntos2 : MonoBehaviour {
	public controlkey2 target;
	public int puntos;

	// Use this for initialization
	void Start () {
		target=(controlkey2)GameObject.FindWithTag("tabla").GetComponent("controlkey2");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Any collision or trigger entry adds puntos to the board tagged "tabla".
	/// </summary>
	void OnCollisionEnter (){
		target.score+=this.puntos;
	}
	
	void OnTriggerEnter (){
		target.score+=this.puntos;
	}
}
