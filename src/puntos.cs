using System;
using UnityEngine;

[Serializable]
public class puntos : MonoBehaviour {
	public controlkey target;
	public int bt;

	// Use this for initialization
	void Start () {
		target=(controlkey)GameObject.FindWithTag("tabla").GetComponent("controlkey");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Any contact or trigger entry adds bt to the board tagged "tabla".
	/// </summary>
	void OnCollisionEnter (){
		target.score=target.score+bt;
	}
	
	void OnTriggerEnter (){
		target.score=target.score+bt;
	}
}
