/*
 * Keeps the target Throw's inicio flag true while colliders occupy this trigger, and false after
 * one leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class Inicio : MonoBehaviour
{

	public Throw target;

	public void Start() {}

	public void Update() {}

	public void OnTriggerEnter (Collider other)
	{
		target.inicio = true;
	}

	public void OnTriggerStay (Collider other)
	{
		target.inicio = true;
	}

	public void OnTriggerExit (Collider other)
	{
		// Any single exit clears the flag; OnTriggerStay sets it again while other colliders
		// remain inside.
		target.inicio = false;
	}

	public void Main() {}
}
