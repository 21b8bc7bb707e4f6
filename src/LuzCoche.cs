/*
 * Turns table lamps green as the car target is hit: plan4 on the first collision, plan5 on the
 * second, and plan15 on each later one, with the count held at 3.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LuzCoche : MonoBehaviour {

	public int count;
	
	public GameObject plano;
	public Material verde;
		
	public LuzCoche() {
	}
	
	public virtual void OnCollisionEnter() {
		count+=1;
		if (count==1) {
			plano=GameObject.Find("plan4");
			plano.renderer.material=verde;
		}
		if (count==2) {
			plano=GameObject.Find("plan5");
			plano.renderer.material=verde;
		}
		if (count>2) {
			count=3;
			plano=GameObject.Find("plan15");
			plano.renderer.material=verde;
		}
	}
}
