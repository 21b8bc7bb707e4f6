/*
 * Runs a touch-controlled ball table and also holds the suelta and inicio flags that Throw2 and
 * other scripts reach through the tabla object: FixedUpdate sets suelta from touches and turns lT
 * and rT, OnTriggerEnter handles drained balls, Update counts up the shown score, keeps LVL2HS and
 * pays a bonus when six panels are lit, and OnGUI draws the HUD and the menus chosen by opts.
 * Start waits 3 seconds, loads saved settings and calls restart.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class controlkey2 : MonoBehaviour
{
    // Variables
    private string secretKey;
    private string addScoreUrl;
    private string highscoreUrl;
    public AudioClip clic;
    public AudioClip cras;
    /// <summary>
    /// Player name for uploads, read from NAMER with Anonymous as default and edited in the submit
    /// panel.
    /// </summary>
    public string namer;
    public Rigidbody lT;
    public Rigidbody rT;
    public Transform ori;
    public GameObject pelota;
    public GameObject plano;
    public CamcorderLvl1 cam;
    public Throw2 target;
    /// <summary>
    /// Four Muevetuchirla scripts that resetLights sends back to their start through resetChirla.
    /// </summary>
    public Muevetuchirla muts;
    public Muevetuchirla muts2;
    public Muevetuchirla muts3;
    public Muevetuchirla muts4;
    /// <summary>
    /// Its cnt2 is cleared by resetLights.
    /// </summary>
    public Ralentiza pader;
    public float sonido;
    public int camarica;
    /// <summary>
    /// Screen size from the end of Start; menus are centred on it and touches are split at anch /
    /// 2f.
    /// </summary>
    public int anch;
    public int alt;
    public bool ue;
    /// <summary>
    /// Balls left; each drain removes one, 0 or below ends the game, and the panel bonus sets it
    /// back to 5.
    /// </summary>
    public int balls;
    public long score;
    public long hscore;
    /// <summary>
    /// Shown score that Update moves 5 per frame toward score * 50.
    /// </summary>
    public long sscor;
    /// <summary>
    /// True while the latest examined touch is a held press below the top 45-pixel strip.
    /// </summary>
    public bool pulsao;
    public Material rojo;
    public Material dion;
    public int xx;
    public int yy;
    public bool ri;
    public bool le;
    /// <summary>
    /// Screen state: 0 HUD, 1 options, 2 game over, 3 score submit, 4 sound and camera.
    /// </summary>
    public int opts;
    /// <summary>
    /// Launch request read by Throw2 every physics step; FixedUpdate sets it while a touch is held.
    /// </summary>
    public bool suelta;
	/// <summary>
	/// Set by Throw2 while a ball waits in its trigger and cleared when it fires; restart also
	/// clears it, and Pelotaquieta2 holds back its push while it is true.
	/// </summary>
	public bool inicio;

    // Methods
    public controlkey2()
    {
        this.secretKey = "YOUR_SECRET_KEY";
        this.addScoreUrl = "http://www.scores.example/Pinball/as.php?";
        this.highscoreUrl = "http://www.scores.example/Pinball/hs.php";
    }

    /// <summary>
    /// Each opts block is its own if, so a button that switches opts draws the next panel in the
    /// same pass.
    /// </summary>
    public virtual void OnGUI()
    {
        GUIStyle style = new GUIStyle();
        
        if (this.opts == 0)
        {
            GUI.Box(new Rect(10f, 10f, this.anch - 20, 35f), string.Empty);
            GUI.Button(new Rect(15f, 15f, 50f, 25f), "Score");
            GUI.Label(new Rect(70f, 15f, 50f, 25f), this.sscor.ToString());
            GUI.Button(new Rect(180f, 15f, 50f, 25f), "Balls");
            GUI.Label(new Rect(235f, 15f, 20f, 25f), this.balls.ToString());
            GUI.Label(new Rect(125f, 15f, 50f, 25f), this.hscore.ToString());
            if (GUI.Button(new Rect(260f, 15f, 60f, 25f), "Options"))
            {
                // Pausing at timeScale 0 stops physics and FixedUpdate, so touches have no effect
                // until Resume.
                Time.timeScale = 0f;
                this.opts = 1;
            }
        }
        if (this.opts == 1)
        {
            GUI.Box(new Rect(10f, (this.alt / 2) - 100, this.anch - 20, 260f), "Options");
            if (GUI.Button(new Rect((this.anch / 2) - 40, (this.alt / 2) - 65, 80f, 25f), "Resume"))
            {
                // Play resumes at 1.2, so game time runs 20% faster than real time.
                Time.timeScale = 1.2f;
                this.opts = 0;
            }
            if (GUI.Button(new Rect((this.anch / 2) - 40, (this.alt / 2) - 25, 80f, 25f), "Restart"))
            {
                this.restart();
                Time.timeScale = 1.2f;
                this.opts = 0;
            }
            if (GUI.Button(new Rect((this.anch / 2) - 40, (this.alt / 2) + 15, 80f, 25f), "Main Menu"))
            {
                Application.LoadLevel(1);
            }
            if (GUI.Button(new Rect((this.anch / 2) - 60, (this.alt / 2) + 55, 120f, 25f), "Sound&Camera"))
            {
                this.opts = 4;
            }
            if (GUI.Button(new Rect((this.anch / 2) - 40, (this.alt / 2) + 95, 80f, 25f), "Quit"))
            {
                Application.Quit();
            }
        }
        if (this.opts == 2)
        {
            GUI.Box(new Rect(10f, (this.alt / 2) - 100, this.anch - 20, 200f), "Game Over");
            if (GUI.Button(new Rect((this.anch / 2) - 40, (this.alt / 2) + 5, 80f, 25f), "Restart"))
            {
                // Reloads the current scene and also resets counters, time scale and opts on this
                // instance.
                Application.LoadLevel(Application.loadedLevelName);
                this.restart();
                Time.timeScale = 1.2f;
                this.opts = 0;
            }
            style.fontSize = 30;
            style.normal.textColor = Color.magenta;
            // Final score is score * 50, so a raw 12 shows as 600.
            GUI.Label(new Rect((this.anch / 2) - 50, (this.alt / 2) - 75, 150f, 35f), (this.score * 50).ToString(), style);
            // Upload is offered once per game; ue is cleared as soon as the submit panel opens.
            if (this.ue == true)
            {
                if (GUI.Button(new Rect((this.anch / 2) - 50, (this.alt / 2) - 25, 100f, 25f), "Upload Score"))
                {
                    PlayerPrefs.SetString("NAMER", this.namer);
                    this.opts = 3;
                    this.ue = false;
                }
            }
            if (GUI.Button(new Rect((this.anch / 2) - 50, (this.alt / 2) + 35, 100f, 25f), "Scoreboard"))
            {
                // Opens the online scoreboard page in the system browser.
                Application.OpenURL("http://scores.example/Pinball/hs.php#playu");
            }
            if (GUI.Button(new Rect((this.anch / 2) - 40, (this.alt / 2) + 65, 80f, 25f), "Main Menu"))
            {
                Application.LoadLevel(0);
            }
        }
        if (this.opts == 3)
        {
            GUI.Box(new Rect(10f, (this.alt / 2) - 100, this.anch - 20, 200f), "Submit High Score");
            // GUI.Button runs first, so the button always draws; a press acts only when namer
            // equals one fixed name, setting 50 balls and returning to options.
            if (GUI.Button(new Rect((this.anch / 2) - 40, (this.alt / 2) - 65, 80f, 25f), "Name") && (this.namer == "amacheater"))
            {
                this.balls = 50;
                this.opts = 1;
            }
            // TextField returns the edited text on every pass, up to 15 characters.
            this.namer = GUI.TextField(new Rect((this.anch / 2) - 50, (this.alt / 2) - 25, 100f, 25f), this.namer, 15);
            if (GUI.Button(new Rect((this.anch / 2) - 50, (this.alt / 2) + 15, 100f, 25f), "Submit Score"))
            {
                // The upload runs as a coroutine; the panel returns to game over without waiting
                // for the reply.
                base.StartCoroutine(this.postScore(this.namer, (int) (this.score * 50)));
                PlayerPrefs.SetString("NAMER", this.namer);
                this.opts = 2;
            }
            if (GUI.Button(new Rect((this.anch / 2) - 40, (this.alt / 2) + 55, 80f, 25f), "Back"))
            {
                this.opts = 2;
            }
        }
        if (this.opts == 4)
        {
            GUI.Box(new Rect(10f, (this.alt / 2) - 100, this.anch - 20, 235f), "Sound & Camera");
            // The index follows the label order; the camera only receives it when Back is pressed.
            this.camarica = GUI.SelectionGrid(new Rect((this.anch / 2) - 40, (this.alt / 2) - 10, 80f, 100f), this.camarica, new string[] { "Default", "Far 1 axis", "Far 2 axis", "Lock" }, 1);
            GUI.Label(new Rect((this.anch / 2) - 40, (this.alt / 2) - 40, 80f, 25f), "Camera");
            GUI.Label(new Rect((this.anch / 2) - 40, (this.alt / 2) - 80, 80f, 25f), "Sound");
            this.sonido = GUI.HorizontalSlider(new Rect((this.anch / 2) - 40, (this.alt / 2) - 60, 80f, 25f), this.sonido, 0f, 1f);
            AudioListener.volume = this.sonido;
            if (GUI.Button(new Rect((this.anch / 2) - 40, (this.alt / 2) + 105, 80f, 25f), "Back"))
            {
                this.cam.tipo = (short) this.camarica;
                PlayerPrefs.SetInt("Cam", this.camarica);
                PlayerPrefs.SetFloat("Sound", this.sonido);
                this.opts = 1;
            }
        }
    }

    /// <summary>
    /// As a coroutine, Start waits 3 seconds of scaled time before loading anything; only then are
    /// anch and alt read.
    /// </summary>
    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(3f);
        this.camarica = PlayerPrefs.GetInt("Cam", 0);
        this.cam.tipo = (short) this.camarica;
        this.sonido = PlayerPrefs.GetFloat("Sound", 1);
        AudioListener.volume = this.sonido;
        // LVL2HS keeps this table's high score apart from the other tables.
        this.hscore = PlayerPrefs.GetInt("LVL2HS", 0);
        this.namer = PlayerPrefs.GetString("NAMER", "Anonymous");
        this.opts = 0;
        // Multi-touch lets both sides be held at once, since FixedUpdate reads every touch.
        Input.multiTouchEnabled = true;
        this.restart();
        this.pulsao = false;
        this.anch = Screen.width;
        this.alt = Screen.height;
    }

    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(1);
        }
        // P pauses and opens options here, matching the Options button.
        if (Input.GetKey(KeyCode.P))
        {
            Time.timeScale = 0f;
            this.opts = 1;
        }
        // sscor starts at 0 and steps by 5 toward a multiple of 50, so it stops exactly on the
        // target, e.g. 250 after 50 frames.
        if (this.sscor < (this.score * 50))
        {
            this.sscor += 5;
        }
        // A raw score above the high score replaces it and is saved at once.
        if (this.score > this.hscore)
        {
            this.hscore = this.score;
            PlayerPrefs.SetInt("LVL2HS", (int) this.hscore);
        }
        // Bonus check run each frame: it walks plan1 to plan5 then plan15, stopping at the first
        // whose shared material is still rojo.
        this.plano = GameObject.Find("plan1");
        if (this.plano.renderer.sharedMaterial != this.rojo)
        {
            this.plano = GameObject.Find("plan2");
            if (this.plano.renderer.sharedMaterial != this.rojo)
            {
                this.plano = GameObject.Find("plan3");
                if (this.plano.renderer.sharedMaterial != this.rojo)
                {
                    this.plano = GameObject.Find("plan4");
                    if (this.plano.renderer.sharedMaterial != this.rojo)
                    {
                        this.plano = GameObject.Find("plan5");
                        if (this.plano.renderer.sharedMaterial != this.rojo)
                        {
                            this.plano = GameObject.Find("plan15");
                            if (this.plano.renderer.sharedMaterial != this.rojo)
                            {
                                // All six lit: play cras, repaint them rojo so the bonus fires
                                // once per set, refill to 5 balls and add 100 raw, 5000 on screen.
                                this.audio.clip = this.cras;
                                this.audio.Play();
                                this.resetLights();
                                this.balls = 5;
                                this.score += 100;
                            }
                        }
                    }
                }
            }
        }
        // Also lifts the saved high score to the shown sscor when that is higher.
        if (this.hscore < this.sscor)
        {
            this.hscore = this.sscor;
            PlayerPrefs.SetInt("LVL2HS", (int) this.hscore);
        }
    }

    public virtual void FixedUpdate()
    {
        // ri and le are rebuilt every step; with no touches the loop is skipped and pulsao and
        // suelta keep their last values.
        this.ri = false;
        this.le = false;
        foreach (Touch touch in Input.touches)
        {
            // A touch holds if it Began, Moved or is Stationary and lies more than 45 px below the
            // top edge; other phases and touches in the HUD strip release.
            if ((((touch.phase == TouchPhase.Began) || (touch.phase == TouchPhase.Moved)) || (touch.phase == TouchPhase.Stationary)) && ((this.alt - touch.position.y) > 45f))
            {
                if (!this.pulsao)
                {
                    this.audio.clip = this.clic;
                    this.audio.Play();
                }
                this.pulsao = true;
                // Throw2 reads this suelta; each touch overwrites it, so the last touch in the
                // list decides it.
                this.suelta = true;
            }
            else
            {
                this.pulsao = false;
                this.suelta = false;
            }
            if (this.pulsao)
            {
                // anch / 2f is a float split: on a width of 801 the line is at 400.5, so a touch
                // at x 400.7 counts as right.
                if (touch.position.x > (this.anch / 2f))
                {
                    this.ri = true;
                }
                else
                {
                    this.le = true;
                }
            }
        }
        if (this.ri)
        {
            // This table has a single right body; torque is +80 on rT and -80 on lT about world
            // up.
            this.rT.AddTorque(80 * Vector3.up);
        }
        if (this.le)
        {
            this.lT.AddTorque((-80) * Vector3.up);
        }
    }

    /// <summary>
    /// Builds a GET request with the escaped name, the score, pin 1 and an MD5 of the unescaped
    /// name, score, secretKey and pin joined as text.
    /// </summary>
    public virtual IEnumerator postScore(string name, int score)
    {
        int pin=1;
        string hash = Md5.Md5Sum((((name + score) + this.secretKey) + pin));
        string highscore_url = (((((this.addScoreUrl + "namet=" + WWW.EscapeURL(name) + "&score=") + score) + "&hash=") + hash) + "&pin=" + pin);

        WWW hs_post = new WWW(highscore_url);
        // Waits for the request; a failure is only printed, with no retry and no change to game
        // state.
        yield return hs_post;
        if (!string.IsNullOrEmpty(hs_post.error))
        {
            print("There was an error posting the high score: " + hs_post.error);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Any entering collider's object is destroyed and costs a ball, and a new one spawns at
        // ori even after the last; at 0 or below, time stops and game over shows.
        UnityEngine.Object.Destroy(other.gameObject);
        this.balls -= 1;
        UnityEngine.Object.Instantiate(this.pelota, this.ori.position, Quaternion.identity);
        if (this.balls <= 0)
        {
            Time.timeScale = 0f;
            this.opts = 2;
        }
    }

    public virtual void restart()
    {
    	// inicio is cleared first, so the Pelotaquieta2 stall push is not held back by a launch
    	// flag left from the previous game.
    	this.inicio=false;
        this.ue = true;
        // GameObject.Find returns the first match, so only one leftover PelotaLvl1(Clone) is
        // removed before the new ball spawns.
        this.plano = GameObject.Find("PelotaLvl1(Clone)");
        if (this.plano != null)
        {
            UnityEngine.Object.Destroy(this.plano.gameObject);
        }
        this.resetLights();
        UnityEngine.Object.Instantiate(this.pelota, this.ori.position, Quaternion.identity);
        this.balls = 5;
        this.score = 0;
        this.sscor = 0;
    }

    public virtual void resetLights()
    {
        // Returns the four Muevetuchirla objects and the Ralentiza count to their start before
        // painting plan1 to plan15 rojo; a missing or inactive panel makes Find return null and
        // the next line throw.
        this.muts.resetChirla();
        pader.cnt2=0;
         this.muts2.resetChirla();
        this.muts3.resetChirla();
        this.muts4.resetChirla();
        this.plano = GameObject.Find("plan1");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan2");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan3");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan4");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan5");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan6");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan7");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan8");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan9");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan10");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan11");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan12");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan13");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan14");
        this.plano.renderer.material = this.rojo;
        this.plano = GameObject.Find("plan15");
        this.plano.renderer.material = this.rojo;
    }
}
