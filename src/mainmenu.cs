/*
 * Drives the main menu: the object turns to face one of five boards, and a tap on the board
 * already faced loads the first level, opens a store page, quits or shows the IMGUI options panel.
 * Start reads saved level records to decide which boards are unlocked.
 */
using System;
using UnityEngine;
[Serializable]
public class mainmenu : MonoBehaviour {
	
	/// <summary>
	/// Target yaw in degrees, one of -90, -45, 0, 45 or 90 per board; Update eases the rotation
	/// toward it.
	/// </summary>
	public int stat;
	public float sonido;
	public string namer;
	public TextMesh txt1;
	public TextMesh txt2;
	public TextMesh txt3;
	public GameObject cand1;
	public GameObject cand2;
	public int p1;
	public int p2;
	public int p3;
	public bool l2;
	public bool l3;
	/// <summary>
	/// Action code armed by a touch that begins on the board already faced; the touch end checks it
	/// before acting.
	/// </summary>
	public int go;
	public int anch;
	public int alt;
	public int opts;
	
	
	void OnGUI(){
	
		if(opts==1){
	
			GUI.Box(new Rect( 10, alt/2-100 , anch-20, 235 ),"Options");
			GUI.Label(new Rect( anch/2-40, alt/2-70, 80, 25 ),"Sound");			
			sonido=GUI.HorizontalSlider(new Rect( anch/2-40, alt/2-50, 80, 25 ),sonido,0.0f,1.0f);
			
			namer=	GUI.TextField(new Rect(anch/2-50 , alt/2-10 , 100, 25 ),namer,15);
		 	GUI.Label(new Rect( anch/2-40, alt/2-30, 80, 25 ),"Name");
		 	
			if (GUI.Button(new Rect(anch/2-40 , alt/2+105 , 80, 25 ),"Back")){
				PlayerPrefs.SetFloat("Sound",sonido);
				PlayerPrefs.SetString("NAMER",namer);
				Time.timeScale=1.2f;
				opts=0;
				// Back also turns the menu toward the first board.
				stat=-45;
			}	
			
			if (GUI.Button(new Rect(anch/2-40 , alt/2+30 , 80, 25 ),"LanvaVo"))
				Application.OpenURL("http://game-studio.example");					
				
			if (GUI.Button(new Rect(anch/2-40 , alt/2+60 , 80, 25 ),"Help"))
				Application.OpenURL("http://game-studio.example/LudoPinball/help.html");					
		}				
	}
	
	
	void Start () {
		go=0;
		sonido=PlayerPrefs.GetFloat("Sound",1.0f);
		namer=PlayerPrefs.GetString("NAMER","Anonymous");
		Time.timeScale=1.2f;
		p1=PlayerPrefs.GetInt("LVL1HS");
		p2=PlayerPrefs.GetInt("LVL2HS");
		p3=PlayerPrefs.GetInt("LVL3HS");
		
		l2=true;
		l3=true;
		// Level 3 needs 40000 from levels 1 and 2 combined, and p3 becomes the negative shortfall.
		// Example: p1 25000 and p2 10000 give p3 -5000. This runs before p2 is overwritten below,
		// so it uses the saved p2.
		if (p1+p2<40000){
			p3=p1+p2-40000;
			l3=false;
		}
		
		// Level 2 needs 20000 on level 1, and p2 becomes the shortfall: p1 15000 gives -5000.
		if(p1<20000){
			l2=false;
			p2=p1-20000;
		}
		
		txt2.text="Get Full Game";
		txt3.text="Get Full Game";
		txt1.text=""+p1;
		
		opts=0;
			
		stat=-45;
		Input.multiTouchEnabled=true;
		anch=Screen.width;
		alt=Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		Quaternion destino = Quaternion.Euler (0, stat, 0);
  		// Each frame covers a Time.deltaTime fraction of the remaining angle, so the turn slows as
  		// it nears the target.
  		transform.rotation = Quaternion.Slerp(transform.rotation, destino, Time.deltaTime);  	
  		
  		foreach (Touch touch in Input.touches) 
		{
			// A tap on a board not yet faced only turns toward it; a tap on the board already
			// faced sets go.
			if (touch.phase==TouchPhase.Began)
			{
				Ray raycast = Camera.main.ScreenPointToRay (touch.position);
    			RaycastHit raycastHit;
				if (Physics.Raycast (raycast, out raycastHit, 200))
	    		{	
					print(raycastHit.collider.gameObject.name);
					
					if(raycastHit.collider.gameObject.name=="quit"){
						if(stat==-90)
							go=666;
						else
							stat=-90;
					}
				
					if (raycastHit.collider.gameObject.name=="plano"){
						if(stat==-45)
							go=1;
						else
							stat=-45;
					}
					
					if (raycastHit.collider.gameObject.name=="plano2"){
						if(stat==0)
							go=2;
						else
							stat=0;
					}
					if (raycastHit.collider.gameObject.name=="plano3"){
						if(stat==45)
							go=3;
						else
							stat=45;
					}
					
					if (raycastHit.collider.gameObject.name=="rueda"){
						if(stat==90)
							go=69;
						else
							stat=90;
					}	
				}		
			}	
		
		
		
		
		
			// Acts only when the release ray hits a board whose stat and go both still match.
			if (touch.phase==TouchPhase.Ended)
			{
				Ray raycast = Camera.main.ScreenPointToRay (touch.position);
    			RaycastHit raycastHit;
				if (Physics.Raycast (raycast, out raycastHit, 200))
	    		{
				
				
	    			if(raycastHit.collider.gameObject.name=="quit"&& stat==  -90 && go==666)
						Application.Quit();
					    		
		    		if (raycastHit.collider.gameObject.name=="plano" && stat==-45 && go==1)
						Application.LoadLevel(2);
		
					if (raycastHit.collider.gameObject.name=="plano2" && stat==0 && go==2){
						Application.OpenURL("https://play.google.com/store/apps/details?id=LanvaVo.LudoPinball");
					}
		
					if (raycastHit.collider.gameObject.name=="plano3" && stat==45 && go==3){
						Application.OpenURL("https://play.google.com/store/apps/details?id=LanvaVo.LudoPinball");
					}
					
					if (raycastHit.collider.gameObject.name=="rueda" && stat==90 && go==69){
						Time.timeScale=0f;
						opts=1;
					}
	    		}
	    		
	    	}

  		}				
	}
}
