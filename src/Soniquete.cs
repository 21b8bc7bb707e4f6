using UnityEngine;
using System;

[System.Serializable]
public class Soniquete : MonoBehaviour {
	public Soniquete() {
	}

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	/// <summary>
	/// Plays only if the clip is not already playing, so a burst of hits does not restart it.
	/// </summary>
	public virtual void OnCollisionEnter() {
		if (!(audio.isPlaying))
			{audio.Play();}
	}

	public virtual void Main() {
	}
}
