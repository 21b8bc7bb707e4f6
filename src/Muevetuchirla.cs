/*
 * Counts hits on its object; when cnt equals maxcnt it adds points to controlkey2.score once and
 * plays its clip, then slides chirla from or toward en every frame until it is within 1 unit, with
 * status going 0, 1, 2; resetChirla puts everything back to the start.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Muevetuchirla : MonoBehaviour {
	public controlkey2 target;
	public int cnt;
	public int maxcnt;
	public int points;
	public Transform or;
	public Transform en;
	public GameObject chirla;
	public short status;
	public float oldt;

	public Muevetuchirla() {
	}

	public virtual void Main() {
	}

	// Use this for initialization
	public virtual void Start () {
		target=(controlkey2)GameObject.FindWithTag("tabla").GetComponent("controlkey2");
		status=0;
		oldt=0;
		cnt=0;
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (status==0 && cnt==maxcnt)  {
			status=1;
			target.score+=points;
			this.audio.PlayOneShot(audio.clip);
				}
		if (status==1) {
			if (Vector3.Distance(chirla.transform.position,en.position) * Vector3.Distance(chirla.transform.position,en.position)<1) {
				status=2;
			} else {
				// Each frame moves chirla by 1/1000 of the or-to-en vector toward en, so a 10-unit
				// path takes about 900 frames before the 1-unit stop.
				chirla.transform.position=chirla.transform.position - (or.position-en.position)/1000;
			}
							
		}		
	}
	
	public virtual void resetChirla() {
		chirla.transform.position=or.position;
		cnt=0;
		status=0;
	}
	
	public virtual void OnCollisionEnter() {
		// Hits within 0.1 s of the last counted one, from either callback, are ignored because
		// both share oldt.
		if (Time.time-oldt >0.1f) {
				oldt=Time.time;
				cnt+=1;
			}
	}
	
	public virtual void OnTriggerEnter() {
			if (Time.time-oldt >0.1f) {
				oldt=Time.time;
				cnt+=1;
			}
	}
}
