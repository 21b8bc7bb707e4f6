/*
 * On Start paints all fifteen panels plan1 to plan15 with the rojo material, so each begins in the
 * state that the table controllers' bonus check treats as unlit when they share that material.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ResetLights : MonoBehaviour {
	public GameObject plano;
	public Material rojo;

	public ResetLights() {
	}

	public virtual void Main() {
	}

	// Use this for initialization
	public virtual void Start () {
		// GameObject.Find returns null for a missing or inactive object, and the renderer access
		// then throws, so one absent panel stops the rest of Start from painting.
		plano=GameObject.Find("plan1");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan2");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan3");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan4");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan5");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan6");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan7");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan8");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan9");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan10");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan11");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan12");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan13");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan14");
		plano.renderer.material=rojo;
		
		plano=GameObject.Find("plan15");
		plano.renderer.material=rojo;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
}
