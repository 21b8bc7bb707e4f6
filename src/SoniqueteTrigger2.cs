using UnityEngine;
using System;

[System.Serializable]
public class SoniqueteTrigger2 : MonoBehaviour {
	public SoniqueteTrigger2() {
	}

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	void OnTriggerEnter(Collider other) {
		// Plays one overlapping clip for each non-null collider that enters.
		if (other!=null) {
			audio.PlayOneShot(audio.clip);
			}
		
	}
}
