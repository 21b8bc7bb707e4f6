// The scenes that Unity would load, built in code: levels 0 and 1 are the main menu, level 2 the level-1 table.
// Levels 2 and 3 of the game are not in this build: they are behind the menu's "Get Full Game".
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Shared by the table's lights and scripts: the planes start with rojo and the light scripts
    /// set verde, the same instances each time.
    /// </summary>
    public static readonly Material rojo = new Material("rojo"), verde = new Material("verde");

    /// <summary>
    /// PlayerLoop.Load(n) picks entry n. Levels 0 and 1 both build the menu, and
    /// LoadLevel("mainmenu") finds level 0, the first match.
    /// </summary>
    public static void Register() => PlayerLoop.levels = new (string, Action)[] { ("mainmenu", Menu), ("mainmenu", Menu), ("lvl1", Table) };

    public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// Every clip lasts 0.5 seconds, so AudioSource.isPlaying stays true for 25 steps at timeScale
    /// 1, as 0.5 / 0.02 = 25.
    /// </summary>
    public static AudioClip Clip(string name) => new AudioClip(name, 0.5f);

    public static GameObject Sound(GameObject gameObject, string clip)
    {
        gameObject.AddComponent<AudioSource>().clip = Clip(clip);
        return gameObject;
    }

    // The lights plan1 to plan15, red.
    public static void Planes()
    {
        // The planes are spaced one unit apart along x at z -12: plan1 at x -7, plan15 at x 7.
        for (int i = 1; i <= 15; i++)
            Obj("plan" + i, i - 8, 0, -12).AddComponent<Renderer>().material = rojo;
    }

    // A ball prefab: not in the scene until it is instantiated.
    public static GameObject Ball(string name)
    {
        // Copies made with Object.Instantiate are named "PelotaLvl1(Clone)", the name
        // CamcorderLvl1 looks for and the host takes as the ball.
        GameObject ball = new GameObject(name, true);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        return Sound(ball, "bola");
    }

    public static void Menu()
    {
        // The camera sits at the screen's centre, (240, 400) for a 480 by 800 screen, so a screen
        // point equals the world x and y.
        GameObject camera = Obj("Main Camera", Screen.width / 2, Screen.height / 2, -100);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        mainmenu menu = Obj("wheel").AddComponent<mainmenu>();
        menu.txt1 = Obj("txt1", 120, 620).AddComponent<TextMesh>();
        menu.txt2 = Obj("txt2", 240, 620).AddComponent<TextMesh>();
        menu.txt3 = Obj("txt3", 360, 620).AddComponent<TextMesh>();
        // Each button is a 100 by 100 collider, so a ray from a tap at its position hits it.
        foreach (var (name, x, y) in new[] { ("plano", 120, 500), ("plano2", 240, 500), ("plano3", 360, 500), ("rueda", 160, 250), ("quit", 320, 250) })
            Obj(name, x, y).AddComponent<Collider>().size = new Vector3(100, 100, 1);
    }

    public static void Table()
    {
        GameObject tabla = Sound(Obj("tabla"), "clic");
        tabla.tag = "tabla";
        controlkey control = tabla.AddComponent<controlkey>();
        control.clic = Clip("clic");
        control.cras = Clip("cras");
        control.rojo = rojo;
        Planes();
        Obj("lights").AddComponent<ResetLights>().rojo = rojo;
        // These parts are handed to controlkey by reference; the ball it gets is the prefab, not a
        // copy in the scene.
        control.lT = Obj("lT", -3, 0, 9).AddComponent<Rigidbody>();
        control.rT = Obj("rT", 3, 0, 9).AddComponent<Rigidbody>();
        control.rT2 = Obj("rT2", 6, 0, 2).AddComponent<Rigidbody>();
        control.ori = Obj("ori", 9, 0, 8).transform;
        control.pelota = Ball("PelotaLvl1");
        control.pelota.AddComponent<Pelotaquieta1>();
        control.pelota.AddComponent<Soniquete>();
        GameObject lane = Obj("lane", 9, 0, 6);
        // The lane's Throw is shared: Inicio, controlkey and the hole's Ralentiza all hold the
        // same one.
        control.target = lane.AddComponent<Throw>();
        lane.AddComponent<Inicio>().target = control.target;
        control.pader = Obj("hole", -6, 0, -8).AddComponent<Ralentiza>();
        control.pader.ori = control.ori;
        control.pader.pelota = control.pelota;
        control.pader.verde = verde;
        control.pader.scrip = control.target;
        // Each target both scores through puntos and lights lamps through its Luz script; the
        // bumper only scores.
        control.ditop = Target("dianatop", 0, -10).AddComponent<LuzDianaTop>();
        control.ditop.verde = verde;
        control.dilef = Target("dianaleft", -7, -2).AddComponent<LuzDianaLeft>();
        control.dilef.verde = verde;
        control.luco = Target("coche", 5, -6).AddComponent<LuzCoche>();
        control.luco.verde = verde;
        Target("bumper", 2, -4);
        // Tagged MainCamera and given a Camera, so Camera.main finds it once the menu's camera is
        // gone.
        control.cam = Obj("camera", 0, 5, 10).AddComponent<CamcorderLvl1>();
        control.cam.gameObject.tag = "MainCamera";
        control.cam.gameObject.AddComponent<Camera>();
        TakeIteasy slowdown = Sound(Obj("slowdown", -2, 0, -10), "s1").AddComponent<TakeIteasy>();
        slowdown.s1 = Clip("s1");
        slowdown.s2 = Clip("s2");
        slowdown.fovi = control.cam;
        Sound(Obj("ramp", -8, 0, 0), "rampa").AddComponent<SoniqueteTrigger>();
        Sound(Obj("ramp2", 8, 0, -4), "rampa2").AddComponent<SoniqueteTrigger2>();
        Obj("spinner", -4, 0, -4).AddComponent<rotatucucu>();
        Obj("spinnerW", 4, 0, -8).AddComponent<rotatucucuW>();
    }

    // A target that gives 10 points a hit.
    static GameObject Target(string name, float x, float z)
    {
        GameObject target = Obj(name, x, 0, z);
        target.AddComponent<puntos>().bt = 10;
        return target;
    }
}
