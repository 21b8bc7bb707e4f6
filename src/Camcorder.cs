/*
 * Keeps its own object as a follow camera: each LateUpdate it sits height units above and distance
 * units along world Z from airHockeyPlayer and faces it, and it stays still while no target is set
 * or timeScale is 0.
 */
using System;
using UnityEngine;

[Serializable]
public class Camcorder : MonoBehaviour
{
    // Variables
    public GameObject airHockeyPlayer;
    public float distance;
    public float height;
    public float heightDamping;
    public float rotationDamping;
    public float woah;

    // Methods
    public Camcorder()
    {
        this.distance = 10f;
        this.height = 5f;
        this.heightDamping = 2f;
        this.rotationDamping = 3f;
        this.woah = 0;
    }

    public virtual void LateUpdate()
    {
        if ((this.airHockeyPlayer != null) && (Time.timeScale > 0f))
        {
            // With the default offsets, a target at (2,0,4) puts the camera at (2,5,14).
            Vector3 vector = this.airHockeyPlayer.transform.position;
            vector.y = vector.y + this.height;
            vector.z = vector.z + this.distance;
            this.transform.position=vector;
            this.transform.LookAt(this.airHockeyPlayer.transform.position);
            
        }
    }
}
