using UnityEngine;
using System;

[System.Serializable]
public class SoniqueteTrigger : MonoBehaviour {
	public SoniqueteTrigger() {
	}

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	public virtual void OnTriggerEnter() {
		// PlayOneShot layers over clips already sounding, giving one clip per entry.
		audio.PlayOneShot(audio.clip);
	}

	public virtual void Main() {
	}
}
