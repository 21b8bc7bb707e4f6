/*
 * Counts collisions while idle; the tenth starts a slow-motion cycle timed in scaled milliseconds
 * from frams: a 100 ms ramp of timeScale from 1.2 to 0.5 and Camcorder.woah from 1 to 0.5 with s1,
 * a hold at 0.5 until 3000 ms with a quiet s2 near the end, and a 100 ms ramp back before ops
 * returns to 0.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TakeIteasy : MonoBehaviour {
	public int cnt;
	public float frams;
	public float aux;
	public int ops;
	public Camcorder fovi;
	public  AudioClip s1;
	public  AudioClip s2;


	public TakeIteasy() {
	}

	// Use this for initialization
	public virtual void Start () {
		cnt=0;
		ops=0;
		fovi.woah=1;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		aux=fovi.woah;
		if (cnt==10 && ops==0) {
			ops=1;
			cnt=0;
			frams=Time.time*1000;
		}
		
		if (ops==1) {			
			audio.clip=s1;
			audio.volume=1;
			audio.Play();
		
			aux=fovi.woah;
			fovi.woah=0.5f+0.5f*(100-Time.time*1000+frams)/100;
		
			// At 50 ms into this phase, timeScale is 1.2 - 0.7*50/100 = 0.85 and woah is 0.5 +
			// 0.5*50/100 = 0.75.
			Time.timeScale=1.2f-(0.7f*(Time.time*1000-frams)/100);
			if (Time.time*1000-frams>100) {
				ops=2;
			}
		}
	
		if (ops==2) {
			if (Time.time*1000-frams>2900) {
				print("gilipollas");
				audio.clip=s2;
				audio.volume=0.1f;
				if (!audio.isPlaying) {
				audio.PlayOneShot(audio.clip);
			}	
			}						
			
			Time.timeScale=0.5f;
			fovi.woah=0.5f;
			if (Time.time*1000-frams>3000) {
				ops=3;
			}			
		}
		
		if (ops==3) {
			Time.timeScale=0.5f+(Time.time*1000-frams-3000)*0.7f/100;		
			fovi.woah=0.5f+(Time.time*1000-frams-3000)*0.5f/100;
			if (Time.time*1000-frams>3100) {
				ops=0;
			}			
		}
	
	
	}
	
	public virtual void OnCollisionEnter() {
	
		if (ops==0) cnt+=1;	
	}

	public virtual void Main() {
	}
}
