/*
 * Turns table lamps green as the left target is hit: plan9 on the first collision, plan10 on the
 * second, and plan11 with plan2 on each later one, with the count held at 3.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LuzDianaLeft : MonoBehaviour {

	public int cnt;
	
	public GameObject plano;
	public Material verde;
		
	public LuzDianaLeft() {
	}
	
	public virtual void OnCollisionEnter() {
		cnt+=1;
		if (cnt==1) {
			plano=GameObject.Find("plan9");
			plano.renderer.material=verde;
		}
		if (cnt==2) {
			plano=GameObject.Find("plan10");
			plano.renderer.material=verde;
		}
		if (cnt>2) {
			cnt=3;
			plano=GameObject.Find("plan11");
			plano.renderer.material=verde;
			plano=GameObject.Find("plan2");
			plano.renderer.material=verde;
		}
	}
}
