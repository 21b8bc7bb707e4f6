/*
 * Base class for the game tests. The constructor gives each test a fresh start: it deletes the
 * saved-settings file, sends Console output to a buffer that Output reads, calls Register and
 * resets time, volume and quit. Do feeds command strings one by one to Host, while Find, All and
 * Drawn read the scene and the GUI draw list. Table loads the level-1 scene; Level2 and Level3
 * build their tables through PlayerLoop.Load callbacks and step five times before returning the
 * controller. Because this state is static, the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays on a fresh engine with no saved settings, and reads what the game printed.
public abstract class Play
{
    /// <summary>
    /// Collects what the game writes to Console during one test; each test instance gets its own
    /// writer.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    protected string Output => output.ToString();

    protected Play()
    {
        // Deleting the prefs file first means no setting from an earlier test can be read.
        File.Delete(PlayerPrefs.file);
        Console.SetOut(output);
        Register();
        Time.time = 0;
        // 1.2 is the running scale the tests expect to see again after Resume or Restart.
        Time.timeScale = 1.2f;
        AudioListener.volume = 1;
        PlayerLoop.quit = false;
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Host.Do(command);
    }

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Matches the exact name, so counting ball objects needs the (Clone) suffix.
    /// </summary>
    protected static GameObject[] All(string name) => GameObject.scene.Where(g => g.name == name).ToArray();
    protected static bool Drawn(string kind, string text) => GUI.drawn.Exists(d => d.kind == kind && d.text == text);

    // The level-1 table, as example/ builds it, after its first step.
    protected static controlkey Table()
    {
        // Scene 2 is the level-1 table; five steps let it start before the controller on tabla is
        // returned.
        PlayerLoop.Load(2);
        Do("step 5");
        return Find<controlkey>("tabla");
    }

    // Level 2 is behind "Get Full Game": the table is built here as its scene would hold it.
    protected static controlkey2 Level2()
    {
        PlayerLoop.Load("lvl2", () =>
        {
            GameObject tabla = Sound(Obj("tabla"), "clic");
            tabla.tag = "tabla";
            controlkey2 control = tabla.AddComponent<controlkey2>();
            control.rojo = rojo;
            control.clic = Clip("clic");
            Planes();
            control.lT = Obj("lT").AddComponent<Rigidbody>();
            control.rT = Obj("rT").AddComponent<Rigidbody>();
            control.ori = Obj("ori", 9, 0, 8).transform;
            control.pelota = Ball("PelotaLvl1"); // the ball that controlkey2.restart() and the camera look for
            control.pelota.AddComponent<Pelotaquieta2>();
            control.cam = Obj("camera").AddComponent<CamcorderLvl1>();
            control.target = Sound(Obj("launcher"), "lanza").AddComponent<Throw2>();
            // The launch test expects -forcePS * fixedDeltaTime on z, so this 50 fixes that speed.
            control.target.forcePS = 50;
            Muevetuchirla[] clams = new Muevetuchirla[4];
            for (int i = 0; i < 4; i++)
            {
                // Four clams, each with its own or and en points; the clam test uses clam0 only.
                clams[i] = Sound(Obj("clam" + i, i), "chirla").AddComponent<Muevetuchirla>();
                clams[i].chirla = clams[i].gameObject;
                clams[i].or = Obj("or" + i, i).transform;
                clams[i].en = Obj("en" + i, i, 0, -2).transform;
                // maxcnt 3 and points 50 are the count and score the clam test checks.
                clams[i].maxcnt = 3;
                clams[i].points = 50;
            }
            (control.muts, control.muts2, control.muts3, control.muts4) = (clams[0], clams[1], clams[2], clams[3]);
            control.pader = Obj("pader").AddComponent<Ralentiza>();
            // The hole gets ori, the ball prefab, verde and a Throw3 on throw3, which the hole
            // test expects to find armed.
            Ralentiza2 hole = Obj("hole2").AddComponent<Ralentiza2>();
            (hole.ori, hole.pelota, hole.verde, hole.scrip) = (control.ori, control.pelota, verde, Obj("throw3").AddComponent<Throw3>());
            // TIm starts red; the hole test expects it green once a ball is held.
            Obj("TIm").AddComponent<Renderer>().material = rojo;
            // These 20 points are what the bumper test expects from one hit.
            Obj("bumper2").AddComponent<puntos2>().puntos = 20;
        });
        Do("step 5");
        return Find<controlkey2>("tabla");
    }

    // Level 3 is behind "Get Full Game" too.
    protected static controlkey3 Level3()
    {
        PlayerLoop.Load("lvl3", () =>
        {
            GameObject perfil = Sound(Obj("Perfil"), "clic");
            perfil.tag = "tabla";
            controlkey3 control = perfil.AddComponent<controlkey3>();
            control.rojo = rojo;
            control.clic = Clip("clic");
            Planes();
            control.lT = Obj("lT").AddComponent<Rigidbody>();
            control.rT = Obj("rT").AddComponent<Rigidbody>();
            control.rT2 = Obj("rT2").AddComponent<Rigidbody>();
            control.ori = Obj("ori", 9, 0, 8).transform;
            control.pelota = Ball("PelotaLvl3");
            control.pelota.AddComponent<Pelotaquieta>();
            control.cam = Obj("camera").AddComponent<CamcorderLvl1>();
            control.cam.pelota = "PelotaLvl3(Clone)";
            GameObject lane = Obj("lane");
            // The lane carries both the Throw launcher and an Inicio that points at it.
            control.target = lane.AddComponent<Throw>();
            lane.AddComponent<Inicio>().target = control.target;
            control.ditop = Obj("dianatop").AddComponent<LuzDianaTop>();
            control.dilef = Obj("dianaleft").AddComponent<LuzDianaLeft>();
            control.luco = Obj("coche").AddComponent<LuzCoche>();
            control.pader = Obj("pader").AddComponent<Ralentiza>();
            Ralentiza3 hole = Obj("hole3").AddComponent<Ralentiza3>();
            (hole.ori, hole.pelota, hole.verde, hole.scrip) = (control.ori, control.pelota, verde, Obj("throw4").AddComponent<Throw4>());
            Obj("OverTime").AddComponent<Renderer>().material = rojo;
            // The 30 here and caja's 40 add up to the 70 the bumper test expects.
            Obj("bumper3").AddComponent<puntos3>().puntos = 30;
            Obj("caja").AddComponent<puntos3cajas>().puntos = 40;
        });
        Do("step 5");
        return Find<controlkey3>("Perfil");
    }
}
