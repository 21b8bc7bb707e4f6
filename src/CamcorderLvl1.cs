/*
 * Places the level-1 camera after all updates, looking the ball copy up by name until it exists.
 * With tipo 0 the base camera runs. With any other value below 3, and while time runs, it sets the
 * camera at the ball plus twice height in y and twice distance in z, facing the ball; tipo 1 keeps
 * the camera's own x.
 */
using System;
using UnityEngine;

[Serializable]
public class CamcorderLvl1 : Camcorder
{
    // Variables
    public short tipo;
    public string pelota = "PelotaLvl1(Clone)";

    // Methods
    public override void LateUpdate()
    {
        if (this.airHockeyPlayer == null)
        {
            this.airHockeyPlayer = GameObject.Find(this.pelota);
        }
        if (this.tipo == 0)
        {
            base.LateUpdate();
        }
        else if ((this.tipo < 3) && (this.airHockeyPlayer != null) && (Time.timeScale > 0f))
        {
            Vector3 vector = this.airHockeyPlayer.transform.position;
            vector.y = vector.y + (2 * this.height);
            vector.z = vector.z + (2 * this.distance);
            if (this.tipo == 1)
            {
                vector.x = this.transform.position.x;
            }
            this.transform.position = vector;
            this.transform.LookAt(this.airHockeyPlayer.transform.position);
        }
    }
}
