/*
 * Catches a ball: it stops it on entry, slows it to a tenth every step it stays, and after more
 * than 100 stay calls adds 15 to controlkey.score, lights a panel with verde, destroys the ball
 * and spawns a fresh one at ori for Throw to launch.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Ralentiza : MonoBehaviour {

	public Transform ori;
	public int cnt1;
	public int cnt2;
	public GameObject pelota;
	
	public GameObject plano;
	public Material verde;
	
	public Throw scrip;
	
	public controlkey target;
		
	public Ralentiza() {
	}

	// Use this for initialization
	public virtual void Start () {
		target=(controlkey)(GameObject.FindWithTag("tabla").GetComponent ("controlkey"));
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		other.rigidbody.velocity=new Vector3(0,0,0);
	}
	
	
	
	public virtual void OnTriggerStay(Collider other) {
		
			if (other!=null) {
				other.rigidbody.velocity=other.rigidbody.velocity*0.1f;
				
				cnt1+=1;
				// cnt1 counts stay calls, so a capture fires on call 101 and the count restarts
				// from 0.
				if (cnt1>100) {
					target.score+=15;		
					cnt1=0;
					cnt2+=1;
					if (cnt2==1) {
						plano=GameObject.Find("plan12");
					plano.renderer.material=verde;
				
					}
					if (cnt2==2) {
						plano=GameObject.Find("plan13");
					plano.renderer.material=verde;
				
					}
					// From the third capture on, cnt2 stays at 3, plan14 and plan3 get verde and
					// 45 more points are added, so each capture then gives 60.
					if (cnt2>2) {	
						cnt2=3;
						plano=GameObject.Find("plan14");
					plano.renderer.material=verde;
					
					plano=GameObject.Find("plan3");
					plano.renderer.material=verde;
					target.score+=3*15;
					}
					
					Destroy(other.gameObject);
					GameObject nueva=(GameObject)Instantiate (pelota,ori.position,Quaternion.identity);
					scrip.pelotica=nueva.rigidbody;
					scrip.inicio=true;
					
					
					
					
				}
			}
			
			
	}
		
	public virtual void Main() {
	}
}
