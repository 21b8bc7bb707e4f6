/*
 * Turns table lamps green as the top target is hit: plan6 on the first collision, plan7 on the
 * second, and plan8 with plan1 on each later one, with the count held at 3.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LuzDianaTop : MonoBehaviour {

	public int cnt;
	
	public GameObject plano;
	public Material verde;
		
	public LuzDianaTop() {
	}
	
	public virtual void OnCollisionEnter() {
		cnt+=1;
		if (cnt==1) {
			plano=GameObject.Find("plan6");
			plano.renderer.material=verde;
		}
		if (cnt==2) {
			plano=GameObject.Find("plan7");
			plano.renderer.material=verde;
		}
		if (cnt>2) {
			cnt=3;
			plano=GameObject.Find("plan8");
			plano.renderer.material=verde;
			plano=GameObject.Find("plan1");
			plano.renderer.material=verde;
		}
	}
}
