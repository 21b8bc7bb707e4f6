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
            float num2 = this.airHockeyPlayer.transform.position.y + this.height;
            float num3 = this.airHockeyPlayer.transform.position.z + this.distance;
            
            Vector3 vector = this.airHockeyPlayer.transform.position;
            vector.y = num2;
            vector.z = num3;
            this.transform.position=vector;
            this.transform.LookAt(this.airHockeyPlayer.transform.position);
            
        }
    }

    // Nested Types
    [Serializable]
    internal sealed class Light
    {
        public Light()
        {
        }
    }
}
