/*
 * Catches a ball on a controlkey2 table: it stops it on entry, slows it to a tenth every stay
 * step, and on stay call 101 adds 25 to the score, paints TIm with verde, destroys the ball and
 * spawns one at ori.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Ralentiza2 : MonoBehaviour {

	public Transform ori;
	public int cnt1;
	public int cnt2;
	public GameObject pelota;
	
	public GameObject plano;
	public Material verde;
	
	public Throw3 scrip;
	
	public controlkey2 target;
		
	public Ralentiza2() {
	}

	// Use this for initialization
	public virtual void Start () {
		target=(controlkey2)(GameObject.FindWithTag("tabla").GetComponent ("controlkey2"));
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		other.rigidbody.velocity=new Vector3(0,0,0);
	}
	
	
	
	void OnTriggerStay(Collider other) {
	
			if (other!=null) {
				other.rigidbody.velocity=other.rigidbody.velocity*0.1f;		
				cnt1+=1;
				if (cnt1>100) {
					target.score+= 25L;			
					cnt1=0;
					cnt2+=1;
					// cnt2 runs 1, 2, 3 and wraps to 0 on the fourth capture.
					if (cnt2>3) {
						cnt2=0;
					}
					
					plano=GameObject.Find("TIm");
					plano.renderer.material=verde;
					
					Destroy(other.gameObject);
					GameObject nueva=(GameObject)Instantiate (pelota,ori.position,Quaternion.identity);
					// The new ball's rigidbody goes to Throw3 with inicio set, so Throw3 gives it
					// a small X impulse once its suelta is true.
					scrip.pelotica=nueva.rigidbody;
					scrip.inicio=true;
				}
			}
			
			
	}
		

	public virtual void Main() {
	}
}
