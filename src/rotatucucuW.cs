using System;
using UnityEngine;

[Serializable]
public class rotatucucuW : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	// 50 degrees per second around the world up axis, whatever the object's tilt.
	transform.Rotate(Vector3.up * Time.deltaTime*50, Space.World);
	}
}
