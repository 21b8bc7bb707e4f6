/*
 * Runs one pinball table: touches drive four flipper rigidbodies, other objects raise score in raw
 * units, and a drain trigger removes balls until none are left. The IMGUI screen is picked by
 * opts: 0 is the playing bar, 1 options, 2 game over, 3 score submission, 4 sound and camera. The
 * display multiplies the raw score by 50, and sscor climbs toward that value a few points per
 * frame. checkLights awards a bonus when six panels are all active, postScore sends the final
 * score with a hash to a web service, and settings and the table record persist through
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;
using System;
[Serializable]
public class controlkey32 : MonoBehaviour
{
	/// <summary>
	/// Appended into the hashed string in postScore, so the server has to build the same string to
	/// match the hash.
	/// </summary>
	private String secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server

	private String addScoreUrl = "http://www.game-studio.example/LudoPinball/as.php?"; //be sure to add a ? to your url
	private String highscoreUrl = "http://www.game-studio.example/LudoPinball/hs.php";
	
	/// <summary>
	/// Count of the six panels found this frame; checkLights rebuilds it from zero on every call.
	/// </summary>
	public int a;
	
	public bool ue;
	
	public AudioClip clic;
	public AudioClip cras;
	public String namer;
	public Rigidbody lT;
	public Rigidbody rT;
	public Rigidbody rT2;
	public Rigidbody lT2;
	public Transform ori3;
	public GameObject pelota;
	public GameObject plano;
	public CamcorderLvl1 cam;
	public float sonido;
	/// <summary>
	/// Camera mode index 0 to 3, matching the four SelectionGrid entries; it is copied to cam.tipo
	/// and saved as Cam.
	/// </summary>
	public int camarica;
	/// <summary>
	/// Screen width and height in pixels, captured at the end of Start; every menu rectangle is
	/// laid out from them.
	/// </summary>
	public int anch;
	public int alt;
	public Throw3 target;
	public LuzDianaTop ditop;
	public LuzDianaLeft dilef;
	public Ralentiza pader;
	public LuzCoche luco;
	public int balls;
	public long score;
	public long hscore;
	/// <summary>
	/// Shown counter that Update steps by 5 toward score*50. Example: a score of 3 gives a target
	/// of 150, reached after 30 frames.
	/// </summary>
	public long sscor;
	/// <summary>
	/// True while a touch below the top bar is held; the click sound plays only on the frame this
	/// turns from false to true.
	/// </summary>
	public bool pulsao;
	public Material rojo;
	public Material dion;
	public int xx;
	public int yy;
	public bool ri;
	public bool le;
	/// <summary>
	/// Moving to 1 or 2 is paired with Time.timeScale 0 to pause, and going back to play restores
	/// 1.2.
	/// </summary>
	public int opts;
	
	 void OnGUI(){
	 	if(opts==0){
	
			GUI.Box(new Rect( 10, 10, anch-20, 35 ),string.Empty);
			GUI.Button(new Rect( 15, 15, 50, 25 ),"Score");
			// Shows the animated counter, not score*50, so it lags behind fresh points.
			GUI.Label(new Rect( 70, 15, 50, 25 ),""+sscor);
			GUI.Button(new Rect( 180, 15, 50, 25 ),"Balls");
			GUI.Label(new Rect( 235, 15, 20, 25 ),""+balls);
			
			GUI.Label(new Rect( 125, 15, 50, 25 ),""+hscore);
		
			if (GUI.Button(new Rect( 260, 15, 60, 25 ),"Options")){
				// Physics and time-scaled motion stop at timeScale 0, while OnGUI keeps running so
				// the menu still responds.
				Time.timeScale=0f;
				opts=1;
			}
		}
		
		if(opts==1){
	
			GUI.Box(new Rect( 10, alt/2-100 , anch-20, 260 ),"Options");
			if (GUI.Button(new Rect(anch/2-40 , alt/2-65 , 80, 25 ),"Resume")){
				Time.timeScale=1.2f;
				opts=0;
			}
			
			if (GUI.Button(new Rect(anch/2-40 , alt/2-25 , 80, 25 ),"Restart")){
				Application.LoadLevel(Application.loadedLevelName);
				restart();
				Time.timeScale=1.2f;
				opts=0;
			}
			
			if (GUI.Button(new Rect(anch/2-40 , alt/2+15 , 80, 25 ),"Main Menu"))
				Application.LoadLevel(0);		
			
			if (GUI.Button(new Rect(anch/2-60 , alt/2+55 , 120, 25 ),"Sound&Camera"))
				opts=4;				
			
			
			if (GUI.Button(new Rect(anch/2-40 , alt/2+95 , 80, 25 ),"Quit"))
				Application.Quit();	
							
		}
		
		if(opts==2){
	
			GUI.Box(new Rect( 10, alt/2-100 , anch-20, 200 ),"Game Over");
			
			if (GUI.Button(new Rect(anch/2-40 , alt/2+5 , 80, 25 ),"Restart")){
				Application.LoadLevel(Application.loadedLevelName);
				restart();
				Time.timeScale=1.2f;
				opts=0;
			}
			
			GUIStyle scre=new GUIStyle();
	  	 	scre.fontSize=30;
   	 	 	scre.normal.textColor=Color.magenta;
   	 	 	// The final total is shown directly as score*50, skipping the animated counter.
   	 	 	GUI.Label(new Rect( anch/2-50, alt/2-75, 150, 35 ),""+(score*50),scre);
   	 	 	// ue is set by restart and cleared on submit, so the upload button is offered once per
   	 	 	// game.
   	 	 	if (ue && GUI.Button(new Rect(anch/2-50 , alt/2-25 , 100, 25 ),"Upload Score"))
   	 	 		opts=3;	
   	 	 	  	 	 	
   	 	 	if (GUI.Button(new Rect(anch/2-50 , alt/2+35 , 100, 25 ),"Scoreboard"))
				Application.OpenURL("http://game-studio.example/LudoPinball/hs.php");						
			
			if (GUI.Button(new Rect(anch/2-40 , alt/2+65 , 80, 25 ),"Main Menu"))
				Application.LoadLevel(0);		
		}
		
		
		if(opts==3){
	
			GUI.Box(new Rect( 10, alt/2-100 , anch-20, 200 ),"Submit High Score");
			// Acts only when the name field holds one exact text; it then sets balls to 50 and
			// opens the options screen.
			if (GUI.Button(new Rect(anch/2-40 , alt/2-65 , 80, 25 ),"Name")){
				if(namer=="amacheater"){
					balls=50;
					opts=1;
				}
			}
			
			// Input is capped at 15 characters, and the field rewrites namer on every GUI pass.
			namer=	GUI.TextField(new Rect(anch/2-50 , alt/2-25 , 100, 25 ),namer,15);
			
			if (GUI.Button(new Rect(anch/2-50 , alt/2+15 , 100, 25 ),"Submit Score")){
				ue=false;
				StartCoroutine(postScore(namer,(int)(score*50)));
				PlayerPrefs.SetString("NAMER",namer);
				opts=2;		
			}
			
			if (GUI.Button(new Rect(anch/2-40 , alt/2+55 , 80, 25 ),"Back"))
				opts=2;		
				
		}
		
		if(opts==4){
	
			GUI.Box(new Rect( 10, alt/2-100 , anch-20, 235 ),"Sound & Camera");
			camarica = GUI.SelectionGrid (new Rect (anch/2-40, alt/2-10, 80, 100), camarica, new string[4] {
			"Default",
			"Far 1 axis",
			"Far 2 axis",
			"Lock"}, 1);
			GUI.Label(new Rect( anch/2-40, alt/2-40, 80, 25 ),"Camera");
			GUI.Label(new Rect( anch/2-40, alt/2-80, 80, 25 ),"Sound");			
			// Volume applies while sliding, but it and the camera choice are saved only when Back
			// is pressed.
			sonido=GUI.HorizontalSlider(new Rect( anch/2-40, alt/2-60, 80, 25 ),sonido,0.0f,1.0f);
			AudioListener.volume=sonido;
			if (GUI.Button(new Rect(anch/2-40 , alt/2+105 , 80, 25 ),"Back")){
				cam.tipo=(short)camarica;
				PlayerPrefs.SetInt("Cam",camarica);
				PlayerPrefs.SetFloat("Sound",sonido);
				opts=1;
			}					
		}							
	}
	
	
	IEnumerator Start () {
		// Settings load and the first ball spawns only after three seconds, so until then anch,
		// alt and the counters keep their serialized values.
		yield return new WaitForSeconds(3);
		camarica=PlayerPrefs.GetInt("Cam",0);
		cam.tipo=(short)camarica;
		
		sonido=PlayerPrefs.GetFloat("Sound",1.0f);
		AudioListener.volume=sonido;
		// The table record is stored as an int under LVL3HS and widened to long here.
		hscore=PlayerPrefs.GetInt("LVL3HS");
		namer=PlayerPrefs.GetString("NAMER","Anonymous");
		opts=0;
		Input.multiTouchEnabled=true;
		restart();
		pulsao=false;
		anch=Screen.width;
		alt=Screen.height;

	}
	
	// Update is called once per frame
	void Update () {
		checkLights();
		if(Input.GetKey(KeyCode.Escape))
			Application.LoadLevel(0);
		
		if(Input.GetKey(KeyCode.Menu)){
			Time.timeScale=0f;
			opts=1;
		}
		
		if(sscor<score*50)
			sscor+=5; 
		
		// The record rises from either the raw score or the shown counter, whichever passes it,
		// and is saved each time it changes.
		if (score>hscore){
			hscore=score;
			PlayerPrefs.SetInt("LVL3HS",(int)hscore);
		}
	
		if(hscore<sscor){
			hscore=sscor;		
			PlayerPrefs.SetInt("LVL3HS",(int)hscore);
		}
	
	}
	
	void FixedUpdate ()
	{
		// Both flags are cleared every physics step, so a flipper gets torque only while a touch
		// is held.
		ri=false;
		le=false;
		foreach (Touch touch in Input.touches) 
		{
			// Touch y counts up from the bottom, so alt - y > 45 skips the top 45 pixels where the
			// bar sits. Example: on a 480-high screen, a touch at y 450 is 30 from the top and is
			// ignored.
			if (( touch.phase==TouchPhase.Began || touch.phase==TouchPhase.Moved || touch.phase== TouchPhase.Stationary ) && alt-touch.position.y>45)
			{
				if (!pulsao)
				{
					audio.clip=clic;
					audio.Play();
				}
				pulsao=true;
				target.suelta=true;
			}
			else
			{
				// Every touch overwrites pulsao and target.suelta, so with several touches the
				// last one listed decides them.
				pulsao=false;
				target.suelta=false;
			}
			if (pulsao)
			{
				// The split is at anch/2: on an 800-wide screen, x 401 drives the right pair and x
				// 400 the left.
				if (touch.position.x>anch/2)
					ri=true;
				else 
					le=true;
			}
			
			
		}	
		
		if (ri)
		{	
  			// Right flippers get positive torque about world up and left ones negative; rT2 and
  			// lT2 get 1200, against 1600 for rT and lT.
  			rT.AddTorque(1600*Vector3.up);
  			rT2.AddTorque(1200*Vector3.up);
		}
		if (le)
		{	
  			lT.AddTorque(-1600*Vector3.up);
  			lT2.AddTorque(-1200*Vector3.up);
		}
		
	}
	
	IEnumerator postScore (string name, int score) {
    int pin=3;
    // The hash input is name, score, secretKey and pin in that order, and the server must join the
    // same fields the same way.
    string hash = Md5.Md5Sum(name + score + secretKey + pin);
 
    string highscore_url = addScoreUrl+"namet="+WWW.EscapeURL(name)+"&score="+score+"&hash="+hash+"&pin="+pin;//3 de las pagina
    WWW hs_post = new WWW(highscore_url);
    // Waits for the request to finish; only an error is logged, and the response text is not read.
    yield return hs_post;
 
    if (!String.IsNullOrEmpty(hs_post.error))
    {
        print("There was an error posting the high score: " + hs_post.error);
    }
 
	}
	
	
	/// <summary>
	/// GameObject.Find returns only active objects, so a counts the lit panels. All six lit adds 10
	/// raw points (500 shown) and turns them off, so the bonus fires once per full set.
	/// </summary>
	void checkLights(){
	
		a=0;
		plano=GameObject.Find("Plano31");
  		if (plano!=null)
  			a++;
		plano=GameObject.Find("Plano32");
  		if (plano!=null)
  			a++;
		plano=GameObject.Find("Plano33");
  		if (plano!=null)
  			a++;
		plano=GameObject.Find("Plano34");
  		if (plano!=null)
  			a++;
		plano=GameObject.Find("Plano35");
  		if (plano!=null)
  			a++;
		plano=GameObject.Find("Plano36");
  		if (plano!=null)
  			a++;
  		
  		if (a==6){
  			score+=10;
  			resetLights();
  		}
  	}
	
	
	/// <summary>
	/// Any collider entering costs a ball and is destroyed, and a new ball spawns at ori3 every
	/// time; at zero the game pauses on the game-over screen.
	/// </summary>
	void OnTriggerEnter(Collider other){
		Destroy(other.gameObject);
		balls-=1;
		Instantiate (pelota, ori3.position,Quaternion.identity);
		if (balls<=0) {
			Time.timeScale=0f;
			opts=2;
		}
	}
	
	void restart(){
		ue=true;
		// Find returns a single match, so only one existing ball with this name is removed before
		// a fresh one spawns at ori3.
		plano=GameObject.Find("PelotaLvl3(Clone)");
  		if (plano!=null)
  			Destroy(plano.gameObject);
  		Instantiate (pelota, ori3.position,Quaternion.identity); 
		balls=5;
		score=0;
		sscor=0;
		resetLights();
	}
	
	/// <summary>
	/// Deactivating the panels also makes Find stop returning them, which is how checkLights sees
	/// them as unlit.
	/// </summary>
	void resetLights(){
		   plano=GameObject.Find("Plano31");
  			if (plano!=null)
  					plano.active=false;
			plano=GameObject.Find("Plano32");
	  		if (plano!=null)
  					plano.active=false;
			plano=GameObject.Find("Plano33");
  			if (plano!=null)
  					plano.active=false;
			plano=GameObject.Find("Plano34");
  			if (plano!=null)
  					plano.active=false;
			plano=GameObject.Find("Plano35");
  			if (plano!=null)
  					plano.active=false;
			plano=GameObject.Find("Plano36");
			if (plano!=null)
  					plano.active=false;	
	}
}
