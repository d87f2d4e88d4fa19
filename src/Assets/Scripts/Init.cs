/*
 * Runs a falling-block game on a panel 11 cells wide. Start builds the background, buttons, touch
 * zones and two three-digit counters, and Update handles input and a timed step. Each step lowers
 * the falling figure in Cfig, spawns a pooled figure when none is falling, stops the round if that
 * figure overlaps landed ones, drops everything one row when the bottom row is full, then checks
 * the win count and the speed. A figure is an ACL: l is its position, k its sprite, n its rotation
 * in degrees, and LstC holds point lists tagged "c" (cell centers) and "u", "d", "l", "r" (edge
 * points), all relative to l. Coordinates are rounded to one decimal so that collision tests can
 * compare floats with ==.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Init:MonoBehaviour{

	/// <summary>
	/// Camera position set by InitCamera. Sprites sit at z between -1 and 1, so the camera stays in
	/// front of all of them.
	/// </summary>
	static Vector3 beginCamera=new Vector3(0f,0f,-10f);
	static Vector3 scaleFig=new Vector3(2.5f,2.5f,0f);
	/// <summary>
	/// Spawn point of every figure. FromHeap moves both new and reused figures here.
	/// </summary>
	static Vector3 startPosFig=new Vector3(0f,4.8f,0f);
	/// <summary>
	/// Parking spot for pooled figures. FromHeap treats any pool entry whose x equals this x as
	/// free.
	/// </summary>
	static Vector3 heapPosFig=new Vector3(100f,10f,0f);

	void Awake(){
		
	}
	
	
	/// <summary>
	/// Digit sprites indexed by digit value, so a character of a padded count string converted to
	/// int picks its own image.
	/// </summary>
	public static List<byte[]> LstCif=new List<byte[]>{Res.c0,Res.c1,Res.c2,Res.c3,Res.c4,Res.c5,Res.c6,Res.c7,Res.c8,Res.c9};
	
	/// <summary>
	/// Holds the three digit sprites of the spawn counter in LstC: index 0 is the ones digit, 1 the
	/// tens, 2 the hundreds, as Count reads them.
	/// </summary>
	static ACL Ccount=null;
	static int count=0;
	static ACL Cmax_count=null;
	/// <summary>
	/// Spawn count that wins a round. Win raises it by 10 each time.
	/// </summary>
	static int max_count=100;
	
	/// <summary>
	/// Any exception during setup, including a missing camera, is caught and reported through
	/// GO.ONrepStart, and the scene is left as far as it got.
	/// </summary>
	void Start() {
		try{
			InitCamera();
		
			// Создание 
			GO.CreateSprite("bg2",GO.Color_bg2,new Vector3(0f,0f,1f),440,920,false); // background
			
			// Кнопки
			GO.CreateSprite("backspace",Res.backspace,new Vector3(-2.0f,4.7f,-1.0f),new Vector3(1.7f,1.7f,1.0f),true);
			GO.CreateSprite("question",Res.question,new Vector3(-1.1f,4.7f,-1.0f),new Vector3(1.7f,1.7f,1.0f),true);
			GO.CreateSprite("refr",Res.refr,new Vector3(1.3f,4.7f,-1.0f),new Vector3(1.7f,1.7f,1.0f),true);
			
			GO.CreateSprite("bg1_",GO.Color_bg1,new Vector3(0f,-8.6f,-1f),440,800,false); // bottom background
			
			// Версия
			GO.CreateSprite("ver2",Res.c2,new Vector3(-1.62f,4.7f,0f),new Vector3(0.8f,0.8f,0.0f),false);
			GO.CreateSprite("ver1",Res.point,new Vector3(-1.54f,4.7f,0f),new Vector3(0.8f,0.8f,0.0f),false);
			GO.CreateSprite("ver0",Res.c3,new Vector3(-1.46f,4.7f,0f),new Vector3(0.8f,0.8f,0.0f),false);
			
			// Управление
			GO.CreateSprite("u",GO.ColorTransparent,new Vector3(0f,0.65f,0f),300,722,true); 
			GO.CreateSprite("r",GO.ColorTransparent,new Vector3(2.65f,-0.5f,0f),220,950,true); 
			GO.CreateSprite("l",GO.ColorTransparent,new Vector3(-2.65f,-0.5f,0f),220,950,true); 
			GO.CreateSprite("d",GO.ColorTransparent,new Vector3(0f,-4.0f,0f),300,200,true); 
			
			// Pads to three characters, so count 0 gives "000" and 100 gives "100". Character 2 is
			// the ones digit and goes to the right-most sprite at x=2.1.
			string s0=Convert.ToString(count).PadLeft(3,'0');
			Ccount=new ACL();
			// Sprites are added ones, tens, hundreds, matching the LstC indexes that Count and
			// MaxCount write to.
			Ccount.C=new ACL{k=GO.CreateSprite("c0",LstCif[Convert.ToInt32(s0.Substring(2,1))],new Vector3(2.1f,4.4f,0f),new Vector3(1.3f,1.3f,0f),false)};
			Ccount.C=new ACL{k=GO.CreateSprite("c1",LstCif[Convert.ToInt32(s0.Substring(1,1))],new Vector3(1.9f,4.4f,0f),new Vector3(1.3f,1.3f,0f),false)};
			Ccount.C=new ACL{k=GO.CreateSprite("c2",LstCif[Convert.ToInt32(s0.Substring(0,1))],new Vector3(1.7f,4.4f,0f),new Vector3(1.3f,1.3f,0f),false)};
			
			string s0_=Convert.ToString(max_count).PadLeft(3,'0');
			Cmax_count=new ACL();
			Cmax_count.C=new ACL{k=GO.CreateSprite("c0",LstCif[Convert.ToInt32(s0_.Substring(2,1))],new Vector3(2.1f,4.75f,0f),new Vector3(1.3f,1.3f,0f),false)};
			Cmax_count.C=new ACL{k=GO.CreateSprite("c1",LstCif[Convert.ToInt32(s0_.Substring(1,1))],new Vector3(1.9f,4.75f,0f),new Vector3(1.3f,1.3f,0f),false)};
			Cmax_count.C=new ACL{k=GO.CreateSprite("c2",LstCif[Convert.ToInt32(s0_.Substring(0,1))],new Vector3(1.7f,4.75f,0f),new Vector3(1.3f,1.3f,0f),false)};
			
			
			// The bottom-row centers must exist before the first step, because DownClstFig
			// compares against them.
			CreateLstStepCenterPanel();
		}catch{
			GO.ONrepStart();
		}
	}
	
	/// <summary>
	/// The falling figure, or null between landing and the next spawn. Most movement methods
	/// dereference it only after a null check.
	/// </summary>
	static ACL Cfig=null;
	/// <summary>
	/// Landed figures in LstC. They stay whole ACL records and keep their own point lists and
	/// positions.
	/// </summary>
	static ACL CLstFig=new ACL();

	/// <summary>
	/// One movement step is half a cell: cells are 0.4 apart, and Down, Left and Right move by 0.2.
	/// </summary>
	const float d=0.2f;
	
	/// <summary>
	/// Number of cells across, from -2.2 to 2.2 at 0.4 each. DownClstFig needs this many centers on
	/// the bottom row to drop the stack.
	/// </summary>
	const int nPanelX=11;
	const int nPanelY=23;
	
	const float minXpanel=-2.2f;
	const float maxXpanel=2.2f;
	const float minYpanel=-4.6f;
	
	/// <summary>
	/// Centers of the 11 bottom-row cells, filled once by CreateLstStepCenterPanel.
	/// </summary>
	static List<Vector2> LstStepCenterPanel=new List<Vector2>();
	
	/// <summary>
	/// Spawn-count thresholds used by Speed to shorten the step interval.
	/// </summary>
	const float level1=10f;
	const float level2=20f;
	const float level3=30f;
	const float level4=40f;
	const float level5=50f;
	const float level6=60f;
	const float level7=70f;
	const float level8=80f;
	const float level9=90f;
	/// <summary>
	/// Seconds between automatic steps. Starts at 0.5, and Refr puts it back to 0.5.
	/// </summary>
	static float speed=0.5f;
	static float delta=0f;
	/// <summary>
	/// Set when a round is lost or won. Movement methods and the timed step do nothing while it is
	/// true, and Refr clears it.
	/// </summary>
	static bool stop=false;
	/// <summary>
	/// Makes sure that an exception in Update is reported only once, not every frame.
	/// </summary>
	static bool fErrorUpdate=false;
	void Update() {
		try{
			// Touch-zone lockout: after a zone is tapped, CDelClick.n counts down from 0.18 s.
			// Further zone taps are ignored until it reaches zero and is cleared.
			if(CDelClick!=null){
				float n=(float)CDelClick.n;
				n-=Time.deltaTime;
				if(n>0f){ CDelClick.n=n;
				}else{CDelClick=null;}
			}
			
			// Button press feedback: when CClick.n runs out, the scale saved in l is restored and
			// other buttons accept presses again.
			if(CClick!=null){
				float n=(float)CClick.n;
				n-=Time.deltaTime;
				if(n>0f){ CClick.n=n;
				}else{(CClick.k as GameObject).transform.localScale=(Vector3)CClick.l;CClick=null;}
			}
				
			// Only the first touch, and only its Began phase, counts. The mouse is read only when
			// no touches exist.
			if(Input.touchCount>0){
				Touch t=Input.GetTouch(0);
				if(t.phase==TouchPhase.Began){
					RaycastHit hit;
					if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(0).position), out hit)) {
						OnClick(hit.collider.gameObject);
					}
				}
			}else{
			
				RaycastHit hit;
				if (Input.GetMouseButtonDown(0)&&Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
					OnClick(hit.collider.gameObject);
				}
			}
			// Keys bypass the CDelClick lockout. Down arrow calls Down four times, moving 0.8
			// units or two cells, and each call can land the figure.
			if (Input.GetKeyDown (KeyCode.UpArrow))Up();
			else if (Input.GetKeyDown (KeyCode.DownArrow)){Down();Down();Down();Down();}
			else if (Input.GetKeyDown (KeyCode.LeftArrow))Left();
			else if (Input.GetKeyDown (KeyCode.RightArrow))Right();
			else if (Input.GetKeyDown (KeyCode.Escape))Escape();
			else if (Input.GetKeyDown (KeyCode.Q))Quit();
			else if (Input.GetKeyDown (KeyCode.Backspace))Backspace();
			else if (Input.GetKeyDown (KeyCode.Question))Question();
			
			// Order matters: Down may land the figure, CreateFig then spawns the next one, and
			// Stop checks that new figure against the landed ones before rows are cleared.
			if(!stop){
			  delta+=Time.deltaTime;
			  // delta is reset, not reduced by speed, so leftover time is discarded. With speed
			  // 0.5 and a 0.6 s frame, the next step still needs more than 0.5 s.
			  if(delta>speed){delta=0f;
				Down();
				CreateFig();
				
				Stop();
				ClearClstFig();
				DownClstFig();
				
				Win();
				
				Speed();
				}
			}
			
		}catch{
			// The game keeps running after an error, but the report is sent only once until
			// fErrorUpdate is reset.
			if(!fErrorUpdate){
				GO.ONrepUpdate();
				fErrorUpdate=true;
			}
		}
	}
	static ACL CClick=null;
	
	static ACL CDelClick=null;
	
	/// <summary>
	/// Dispatches on the sprite names given in Start, which are the sprites created with true as
	/// the last argument. Zones are debounced through CDelClick, buttons through CClick.
	/// </summary>
	static void OnClick(GameObject goClick){
		if(goClick.name=="r"){
		  if(CDelClick==null){
		    CDelClick=new ACL{n=0.18f};
		    Right();
		  }
		}else if(goClick.name=="l"){
		  if(CDelClick==null){
		    CDelClick=new ACL{n=0.18f};
		    Left();
		  }
		}else if(goClick.name=="u"){
		  if(CDelClick==null){
		    CDelClick=new ACL{n=0.18f};
		    Up();
		  }
		}else if(goClick.name=="d"){
		  if(CDelClick==null){
		    CDelClick=new ACL{n=0.18f};
		    Down();
		    Down();
		    Down();
		    Down();
		  }
		}else if(goClick.name=="backspace"){
			if(CClick==null){
				OnClickSetScale(goClick);
				Backspace();
			}
		}else if(goClick.name=="question"){
			if(CClick==null){
				OnClickSetScale(goClick);
				Question();
			}
		}else if(goClick.name=="refr"){
		    if(CClick==null){
				OnClickSetScale(goClick);
				Refr();
			}
		}
	}
	
	/// <summary>
	/// Shrinks the button to 1/1.3 of its size, so 1.7 becomes about 1.31. It saves the original
	/// scale so Update can restore it after 0.3 s.
	/// </summary>
	static void OnClickSetScale(GameObject goClick){
		Vector3 s=goClick.transform.localScale;
		goClick.transform.localScale=new Vector3(s.x/1.3f,s.y/1.3f,s.y);
		CClick=new ACL{k=goClick,n=0.3f,l=s};
	}
	
	/// <summary>
	/// Rotates 90 degrees counterclockwise. All checks run before anything changes, so a rejected
	/// rotation leaves the point lists, n and the sprite untouched.
	/// </summary>
	static void Up(){
		if(stop)return;
		if(Cfig!=null){
			// Tests the rotated cells against landed figures before the bounds test.
			if(!CheckClstFig_rotate())return;
			//
			foreach(ACL n in Cfig.LstC){
				// Every tagged list, edges included, must stay inside the side and bottom bounds
				// once rotated. There is no top limit.
				if(!CheckPanel(Transpose(n.l as List<Vector2>)))return;
			}
			//
			foreach(ACL n in Cfig.LstC){
				// After a counterclockwise turn the top edge faces left, left faces down, down
				// faces right and right faces up. The "c" list keeps its tag and is only
				// transposed.
				if(n.t=="u")n.t="l";
			    else if(n.t=="d")n.t="r";
			    else if(n.t=="l")n.t="d";
			    else if(n.t=="r")n.t="u";
				n.l=Transpose(n.l as List<Vector2>);
			}
			// n collects total degrees, 90 per turn, so ToHeap can undo the sprite rotation.
			Cfig.n=(int)Cfig.n+90;
			(Cfig.k as GameObject).transform.Rotate(new Vector3(0f,0f,1f),90f);
		}
	}
	/// <summary>
	/// Lowers the figure by one step or lands it. Landing appends the figure to CLstFig and clears
	/// Cfig, so the next timed step spawns a new one.
	/// </summary>
	static void Down(){
		if(stop)return;
		if(Cfig!=null){
		    // Contact with the top of a landed figure lands it without moving.
		    if(!CheckClstFig_d()){
				CLstFig.C=Cfig;
				Cfig=null;
				return;
			}
			Vector3 v3=(Vector3)Cfig.l;
			// Moves only while the lowest bottom-edge point is above the floor. With a bottom edge
			// at -0.4, for example, the figure moves while its y is above -4.2 and lands at
			// y=-4.2, where its bottom cell centers sit at -4.4, the bottom row.
			if((float)Math.Round(v3.y+BottomYfig(),1)>minYpanel){
				v3.y=(float)Math.Round(v3.y-d,1);
				Cfig.l=v3;
				(Cfig.k as GameObject).transform.position=v3;
			}else{
				CLstFig.C=Cfig;
				Cfig=null;
			}
		}
	}
	static void Left(){
		if(stop)return;
		if(Cfig!=null){
			if(!CheckClstFig_l())return;
			Vector3 v3=(Vector3)Cfig.l;
			// LeftXfig is negative, so at x=-2.0 a figure with a left edge at -0.2 gives -2.2,
			// which is not above -2.2, and it stays put.
			if((float)Math.Round(v3.x+LeftXfig(),1)>minXpanel){
				v3.x=(float)Math.Round(v3.x-d,1);
				Cfig.l=v3;
				(Cfig.k as GameObject).transform.position=v3;
			}
		}
	}
	static void Right(){
		if(stop)return;
		if(Cfig!=null){
			if(!CheckClstFig_r())return;
			Vector3 v3=(Vector3)Cfig.l;
			// Mirror of Left: a right edge at 0.2 blocks movement once x reaches 2.0.
			if((float)Math.Round(v3.x+RightXfig(),1)<maxXpanel){
				v3.x=(float)Math.Round(v3.x+d,1);
				Cfig.l=v3;
				(Cfig.k as GameObject).transform.position=v3;
			}
		}
	}
	static void Escape(){
		Application.Quit();
	}
	static void Quit(){
		Application.Quit();
	}
	static void Backspace(){
		Application.OpenURL("https://games.example/GP/GamePortal/index.html");
	}
	static void Question(){
		Application.OpenURL("https://games.example/Pg/Index/PgF-PgFGP_TetrisAbout-GP");
	}
	/// <summary>
	/// Returns every figure to the pool, clears reports, and resets count, speed and the stop flag.
	/// It also redraws max_count, which Win may have raised.
	/// </summary>
	static void Refr(){
		if(Cfig!=null){
			ToHeap(Cfig);Cfig=null;
		}
		// Called after the falling figure is pooled, so both falling and landed figures leave the
		// panel.
		CLstFigToHeap();
		GO.OFFrepStart();GO.OFFrepUpdate();GO.OFFrepStop();GO.OFFwin();
		count=0;
		MaxCount();
		stop=false;
		delta=0f;
		speed=0.5f;
	}
	
	static float RightXfig(){
	  return RightXfig(Cfig);
	}
	/// <summary>
	/// Largest x among the "r" points, starting at 0, so the result is never below 0. For the
	/// vertical four-cell figure it is 0.2.
	/// </summary>
	static float RightXfig(ACL Cf){
		float v=0f;
		foreach(Vector2 v2 in LstVector2("r",Cf)){
			if(v2.x>v)v=v2.x;
		}
		return v;
	}
	static float LeftXfig(){
	  return LeftXfig(Cfig);
	}
	/// <summary>
	/// Smallest x among the "l" points, starting at 0, so the result is never above 0.
	/// </summary>
	static float LeftXfig(ACL Cf){
		float v=0f;
		foreach(Vector2 v2 in LstVector2("l",Cf)){
			if(v2.x<v)v=v2.x;
		}
		return v;
	}
	static float BottomYfig(){
	  return BottomYfig(Cfig);
	}
	/// <summary>
	/// Lowest y among the "d" points. Down adds it to the figure's y to find the floor contact.
	/// </summary>
	static float BottomYfig(ACL Cf){
		float v=0f;
		foreach(Vector2 v2 in LstVector2("d",Cf)){
			if(v2.y<v)v=v2.y;
		}
		return v;
	}
	static float TopYfig(){
	  return TopYfig(Cfig);
	}
	/// <summary>
	/// Highest y among the "u" points. ClearClstFig uses it to detect a figure that is fully below
	/// the floor.
	/// </summary>
	static float TopYfig(ACL Cf){
		float v=0f;
		foreach(Vector2 v2 in LstVector2("u",Cf)){
			if(v2.y>v)v=v2.y;
		}
		return v;
	}
	
	/// <summary>
	/// Checks relative points against Cfig's current position, so Cfig must be non-null. Used only
	/// for rotation candidates.
	/// </summary>
	static bool CheckPanel(List<Vector2> LstV2){
	  Vector3 v3=(Vector3)Cfig.l;
		foreach(Vector2 v2 in LstV2){
			if((float)Math.Round(v3.x+v2.x,1)<minXpanel)return false;
			if((float)Math.Round(v3.x+v2.x,1)>maxXpanel)return false;
			if((float)Math.Round(v3.y+v2.y,1)<minYpanel)return false;
		}
		return true;
	}
	
	/// <summary>
	/// Compares the falling figure's bottom-edge points with the top-edge points of each landed
	/// figure in absolute, rounded coordinates. Returns false on the first contact.
	/// </summary>
	static bool CheckClstFig_d(){
		List<Vector2> LstVfig=GetAbsPos((Vector3)Cfig.l,LstVector2("d",Cfig));
		//
		foreach(ACL CLstFig_ in CLstFig.LstC){
			List<Vector2> LstVfig_=GetAbsPos((Vector3)CLstFig_.l,LstVector2("u",CLstFig_));
			//
			foreach(Vector2 v2 in LstVfig){
				foreach(Vector2 v2_ in LstVfig_){
					if((v2.x==v2_.x)&(v2.y==v2_.y)){
						return false;
					}
					//  1
					if(((float)Math.Round(v2.x+d,1)==v2_.x)&(v2.y==v2_.y)){
						return false;
					}
					// -1
					if(((float)Math.Round(v2.x-d,1)==v2_.x)&(v2.y==v2_.y)){
						return false;
					}
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Left-edge points of the falling figure against right-edge points of landed figures. Here the
	/// ±0.2 tolerance is vertical, since Down moves half cells.
	/// </summary>
	static bool CheckClstFig_l(){
		List<Vector2> LstVfig=GetAbsPos((Vector3)Cfig.l,LstVector2("l",Cfig));
		//
		foreach(ACL CLstFig_ in CLstFig.LstC){
			List<Vector2> LstVfig_=GetAbsPos((Vector3)CLstFig_.l,LstVector2("r",CLstFig_));
			//
			foreach(Vector2 v2 in LstVfig){
				foreach(Vector2 v2_ in LstVfig_){
					if((v2.y==v2_.y)&(v2.x==v2_.x)){
						return false;
					}
					//  1
					if(((float)Math.Round(v2.y+d,1)==v2_.y)&(v2.x==v2_.x)){
						return false;
					}
					// -1
					if(((float)Math.Round(v2.y-d,1)==v2_.y)&(v2.x==v2_.x)){
						return false;
					}
				}
			}
		}
		return true;
	}
	static bool CheckClstFig_r(){
		List<Vector2> LstVfig=GetAbsPos((Vector3)Cfig.l,LstVector2("r",Cfig));
		//
		foreach(ACL CLstFig_ in CLstFig.LstC){
			List<Vector2> LstVfig_=GetAbsPos((Vector3)CLstFig_.l,LstVector2("l",CLstFig_));
			//
			foreach(Vector2 v2 in LstVfig){
				foreach(Vector2 v2_ in LstVfig_){
					if((v2.y==v2_.y)&(v2.x==v2_.x)){
						return false;
					}
					//  1
					if(((float)Math.Round(v2.y+d,1)==v2_.y)&(v2.x==v2_.x)){
						return false;
					}
					// -1
					if(((float)Math.Round(v2.y-d,1)==v2_.y)&(v2.x==v2_.x)){
						return false;
					}
				}
			}
		}
		return true;
	}
	//
	static bool CheckClstFig_rotate(){
		// Expands the rotated cell centers and the landed centers into 3x3 point groups at ±0.1.
		// Two centers then share a point when they are no more than 0.2 apart on each axis. For
		// example, x=1.0 and x=1.2 meet at 1.1.
		List<Vector2> LstVfig=GetGroupAbsPos((Vector3)Cfig.l,Transpose(LstVector2("c",Cfig)));
		//
		foreach(ACL CLstFig_ in CLstFig.LstC){
			List<Vector2> LstVfig_=GetGroupAbsPos((Vector3)CLstFig_.l,LstVector2("c",CLstFig_));
			//
			foreach(Vector2 v2 in LstVfig){
				foreach(Vector2 v2_ in LstVfig_){
					if((v2.x==v2_.x)&(v2.y==v2_.y)){
						return false;
					}
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Same overlap test as the rotation check but without rotating. Stop uses it on a newly
	/// spawned figure.
	/// </summary>
	static bool CheckClstFig(){
		List<Vector2> LstVfig=GetGroupAbsPos((Vector3)Cfig.l,LstVector2("c",Cfig));
		//
		foreach(ACL CLstFig_ in CLstFig.LstC){
			List<Vector2> LstVfig_=GetGroupAbsPos((Vector3)CLstFig_.l,LstVector2("c",CLstFig_));
			//
			foreach(Vector2 v2 in LstVfig){
				foreach(Vector2 v2_ in LstVfig_){
					if((v2.x==v2_.x)&(v2.y==v2_.y)){
						return false;
					}
				}
			}
		}
		return true;
	}
	
	static List<List<Vector2>> GetLstGroupVector2(){
		List<List<Vector2>> LstGr=new List<List<Vector2>>();
		LstGr.Add(LstVector2("u",Cfig));
		LstGr.Add(LstVector2("d",Cfig));
		LstGr.Add(LstVector2("l",Cfig));
		LstGr.Add(LstVector2("r",Cfig));
		return LstGr;
	}
	
	/// <summary>
	/// Converts relative points to panel coordinates rounded to one decimal. Without rounding, sums
	/// such as 0.2+0.4 would not compare equal to 0.6.
	/// </summary>
	static List<Vector2> GetAbsPos(Vector3 pos,List<Vector2> LstV2){
		List<Vector2> LstV2_=new List<Vector2>();
			foreach(Vector2 v2 in LstV2){
				LstV2_.Add(new Vector2((float)Math.Round(v2.x+pos.x,1),(float)Math.Round(v2.y+pos.y,1)));
			}
		return LstV2_;
	}
	
	/// <summary>
	/// Each input point produces nine output points, itself and its eight neighbors 0.1 away, so
	/// the output is nine times longer.
	/// </summary>
	static List<Vector2> GetGroupAbsPos(Vector3 pos,List<Vector2> LstV2){
		List<Vector2> LstV2_=new List<Vector2>();
		foreach(Vector2 v2 in LstV2){
			float x=(float)Math.Round(v2.x+pos.x,1);
			float y=(float)Math.Round(v2.y+pos.y,1);
			LstV2_.Add(new Vector2(x,y));LstV2_.Add(new Vector2(x,(float)Math.Round(y+0.1f,1)));LstV2_.Add(new Vector2(x,(float)Math.Round(y-0.1f,1)));
			LstV2_.Add(new Vector2((float)Math.Round(x+0.1f,1),y));LstV2_.Add(new Vector2((float)Math.Round(x-0.1f,1),y));
			LstV2_.Add(new Vector2((float)Math.Round(x+0.1f,1),(float)Math.Round(y+0.1f,1)));
			LstV2_.Add(new Vector2((float)Math.Round(x+0.1f,1),(float)Math.Round(y-0.1f,1)));
			LstV2_.Add(new Vector2((float)Math.Round(x-0.1f,1),(float)Math.Round(y+0.1f,1)));
			LstV2_.Add(new Vector2((float)Math.Round(x-0.1f,1),(float)Math.Round(y-0.1f,1)));
		}
		return LstV2_;
	}
	
	//Transpose
	public static List<Vector2> Transpose(List<Vector2> LstV2){
	  // Maps (x,y) to (-y,x), a 90-degree counterclockwise turn about the figure position. For
	  // example, (0,0.6) becomes (-0.6,0).
	  List<Vector2> LstV2_=new List<Vector2>();
		foreach(Vector2 v2 in LstV2){
			LstV2_.Add(new Vector2(-v2.y,v2.x));
		}
	  return LstV2_;
	}
	
	/// <summary>
	/// Counts spawned figures and redraws the three digits. For example, 7 pads to "007", so
	/// LstC[2] and LstC[1] show 0 and LstC[0] shows 7.
	/// </summary>
	static void Count(){
		count++;
		string s0=Convert.ToString(count).PadLeft(3,'0');
		GO.SetSprite(LstCif[Convert.ToInt32(s0.Substring(0,1))],Ccount.LstC[2].k as GameObject);
		GO.SetSprite(LstCif[Convert.ToInt32(s0.Substring(1,1))],Ccount.LstC[1].k as GameObject);
		GO.SetSprite(LstCif[Convert.ToInt32(s0.Substring(2,1))],Ccount.LstC[0].k as GameObject);	
	}
	static void MaxCount(){
	  string s0=Convert.ToString(max_count).PadLeft(3,'0');
		GO.SetSprite(LstCif[Convert.ToInt32(s0.Substring(0,1))],Cmax_count.LstC[2].k as GameObject);
		GO.SetSprite(LstCif[Convert.ToInt32(s0.Substring(1,1))],Cmax_count.LstC[1].k as GameObject);
		GO.SetSprite(LstCif[Convert.ToInt32(s0.Substring(2,1))],Cmax_count.LstC[0].k as GameObject);
	}
	
	
	/// <summary>
	/// Pool of every figure ever created. Entries are matched by text in ToHeap and by type plus
	/// parking position in FromHeap.
	/// </summary>
	static ACL CHeap=new ACL();
	/// <summary>
	/// Source of unique sprite names for new pool entries.
	/// </summary>
	static int iFig=0;

	/// <summary>
	/// Spawns only when nothing is falling. Each spawn raises the count that Win and Speed read.
	/// </summary>
	static void CreateFig(){
		if(Cfig==null){
			// Unity's integer Random.Range excludes the upper bound, so iRnd is 1 to 4 and one of
			// the four builders always runs.
			int iRnd=UnityEngine.Random.Range(1,5);
			if(iRnd==1)CreateFig1();
			else if(iRnd==2)CreateFig2();
			else if(iRnd==3)CreateFig3();
			else if(iRnd==4)CreateFig4();
			//
			Count();
		}
	}

	static void CreateFig1(){
	  ACL C=new ACL();
      // Cell centers lie 0.4 apart. Edge points lie 0.2 beyond the outer faces, so a bottom face
      // at -0.4 sits under cells centered at -0.2.
      C.C=new ACL{
        t="c",
        l=new List<Vector2>(){new Vector2(0f,0.2f), new Vector2(-0.4f,-0.20f), new Vector2(0f,-0.20f), new Vector2(0.4f,-0.20f)}
      };
      C.C=new ACL{
        t="u",
        l=new List<Vector2>(){new Vector2(-0.4f,0f), new Vector2(0f,0.4f), new Vector2(0.4f,0f)}
      };
      C.C=new ACL{
        t="d",
        l=new List<Vector2>(){new Vector2(-0.4f,-0.4f), new Vector2(0f,-0.4f), new Vector2(0.4f,-0.4f)}
      };
      C.C=new ACL{
        t="l",
        l=new List<Vector2>(){new Vector2(-0.2f,0.2f), new Vector2(-0.6f,-0.20f)}
      };
      C.C=new ACL{
        t="r",
        l=new List<Vector2>(){new Vector2(0.2f,0.2f), new Vector2(0.6f,-0.20f)}
      };
	  Cfig=FromHeap("f1",C);
	}
	
	static void CreateFig2(){
	  ACL C=new ACL();
      C.C=new ACL{
        t="c",
        l=new List<Vector2>(){new Vector2(-0.4f,0.2f), new Vector2(-0.4f,-0.20f), new Vector2(0f,-0.20f), new Vector2(0.4f,-0.20f)}
      };
      C.C=new ACL{
        t="u",
        l=new List<Vector2>(){new Vector2(-0.4f,0.4f), new Vector2(0f,0f), new Vector2(0.4f,0f)}
      };
      C.C=new ACL{
        t="d",
        l=new List<Vector2>(){new Vector2(-0.4f,-0.4f), new Vector2(0f,-0.4f), new Vector2(0.4f,-0.4f)}
      };
      C.C=new ACL{
        t="l",
        l=new List<Vector2>(){new Vector2(-0.6f,0.2f), new Vector2(-0.6f,-0.20f)}
      };
      C.C=new ACL{
        t="r",
        l=new List<Vector2>(){new Vector2(-0.2f,0.2f), new Vector2(0.6f,-0.20f)}
      };
	  Cfig=FromHeap("f2",C);
	}
	
	static void CreateFig3(){
	  ACL C=new ACL();
      C.C=new ACL{
        t="c",
        l=new List<Vector2>(){new Vector2(-0.4f,-0.20f), new Vector2(0f,-0.20f), new Vector2(0.4f,-0.20f), new Vector2(0.4f,0.2f)}
      };
      C.C=new ACL{
        t="u",
        l=new List<Vector2>(){new Vector2(-0.4f,0f), new Vector2(0f,0f), new Vector2(0.4f,0.4f)}
      };
      C.C=new ACL{
        t="d",
        l=new List<Vector2>(){new Vector2(-0.4f,-0.4f), new Vector2(0f,-0.4f), new Vector2(0.4f,-0.4f)}
      };
      C.C=new ACL{
        t="l",
        l=new List<Vector2>(){new Vector2(-0.6f,-0.20f), new Vector2(0.2f,0.2f)}
      };
      C.C=new ACL{
        t="r",
        l=new List<Vector2>(){new Vector2(0.6f,0.2f), new Vector2(0.6f,-0.20f)}
      };
	  Cfig=FromHeap("f3",C);
	}
	
	static void CreateFig4(){
	  ACL C=new ACL();
      // A vertical line of four cells. Its single top and bottom points sit 0.2 past the end cells
      // at ±0.6.
      C.C=new ACL{
        t="c",
        l=new List<Vector2>(){new Vector2(0f,0.6f), new Vector2(0f,0.2f), new Vector2(0f,-0.20f), new Vector2(0f,-0.6f)}
      };
      C.C=new ACL{
        t="u",
        l=new List<Vector2>(){new Vector2(0f,0.8f)}
      };
      C.C=new ACL{
        t="d",
        l=new List<Vector2>(){new Vector2(0f,-0.8f)}
      };
      C.C=new ACL{
        t="l",
        l=new List<Vector2>(){new Vector2(-0.2f,0.6f), new Vector2(-0.2f,0.2f), new Vector2(-0.2f,-0.2f), new Vector2(-0.2f,-0.6f)}
      };
      C.C=new ACL{
        t="r",
        l=new List<Vector2>(){new Vector2(0.2f,0.6f), new Vector2(0.2f,0.2f), new Vector2(0.2f,-0.2f), new Vector2(0.2f,-0.6f)}
      };
	  Cfig=FromHeap("f4",C);
	}
	
	/// <summary>
	/// Reuses a parked figure of the same type if one exists. Otherwise it creates a sprite and
	/// adds it to the pool. Either way the result starts at startPosFig with n=0 and takes over
	/// Clst's point lists.
	/// </summary>
	static ACL FromHeap(string t,ACL Clst){
		Vector3 v3;
		foreach(ACL C_ in CHeap.LstC){
			v3=(Vector3)C_.l;
		  // Only parked entries have x equal to 100, so figures in play are never picked.
		  if((v3.x==heapPosFig.x)&&(C_.t==t)){
				C_.l=startPosFig;
				C_.LstC.Clear();
				// Takes the new figure's lists, because the old ones may have been transposed by
				// earlier rotations.
				C_.LstC=Clst.LstC;
				C_.n=0;
				(C_.k as GameObject).transform.position=startPosFig;
				//
				return C_;
			}
		}
		//
		string name=iFig.ToString();
		iFig++;
		//
		ACL C=null;
		// Any type other than f1, f2 or f3 gets the f4 sprite.
		if(t=="f1")C=new ACL{
			text=name,
			t=t,
			n=0,
			k=GO.CreateSprite(name,Res.f1,startPosFig,scaleFig,false),
			l=startPosFig,LstC=Clst.LstC
		};
		else if(t=="f2")C=new ACL{
			text=name,
			t=t,
			n=0,
			k=GO.CreateSprite(name,Res.f2,startPosFig,scaleFig,false),
			l=startPosFig,LstC=Clst.LstC
		};
		else if(t=="f3")C=new ACL{
			text=name,
			t=t,
			n=0,
			k=GO.CreateSprite(name,Res.f3,startPosFig,scaleFig,false),
			l=startPosFig,LstC=Clst.LstC
		};
		else C=new ACL{
			text=name,
			t=t,
			n=0,
			k=GO.CreateSprite(name,Res.f4,startPosFig,scaleFig,false),
			l=startPosFig,LstC=Clst.LstC
		};
		// New entries join the pool at once, so ToHeap can later find them by name.
		CHeap.C=C;
		return C;
	}
	
	/// <summary>
	/// Finds the pool entry with the same name, parks it, clears its point lists, and rotates the
	/// sprite back by n degrees so a reused figure starts upright.
	/// </summary>
	static void ToHeap(ACL Cf){
		foreach(ACL C_ in CHeap.LstC){
		  if(Cf.text==C_.text){
			  C_.LstC.Clear();
			  C_.l=heapPosFig;
			  (C_.k as GameObject).transform.position=heapPosFig;
			  if((int)Cf.n>0){
			    (C_.k as GameObject).transform.Rotate(new Vector3(0f,0f,1f),-(int)Cf.n);
			  }
			  C_.n=0;
			  return;
			}
		}
	}
	
	/// <summary>
	/// The landed list is cleared after the loop, because removing entries inside the foreach would
	/// invalidate it.
	/// </summary>
	static void CLstFigToHeap(){
	  foreach(ACL CLstFig_ in CLstFig.LstC){
		  ToHeap(CLstFig_);
		}
		CLstFig.LstC.Clear();
	}

	/// <summary>
	/// Counts landed cell centers that exactly match a bottom-row center. When all 11 match, every
	/// landed figure drops by one cell, 0.4. Figures resting half a cell off the grid do not count.
	/// </summary>
	static void DownClstFig(){
		int iRowFilling=0;
		//
		foreach(ACL CLstFig_ in CLstFig.LstC){
			Vector3 pos=(Vector3)CLstFig_.l;
			//
			foreach(Vector2 v2 in LstVector2("c",CLstFig_)){
				float x=(float)Math.Round(v2.x+pos.x,1);
				float y=(float)Math.Round(v2.y+pos.y,1);
				foreach(Vector2 v2_ in LstStepCenterPanel){
				  if((x==v2_.x)&(y==v2_.y)){
					  iRowFilling++;
					}
				}
			}
		}
		if(iRowFilling==nPanelX){
			  foreach(ACL CLstFig_ in CLstFig.LstC){
		      Vector3 pos=(Vector3)CLstFig_.l;
			    pos.y=(float)Math.Round(pos.y-0.4f,1);
			    CLstFig_.l=pos;
			    (CLstFig_.k as GameObject).transform.position=pos;
			  }
		}
	}
	/// <summary>
	/// Parks the first landed figure whose top edge has fallen below the floor. It returns right
	/// after Remove because the list is being enumerated, so at most one figure goes per step.
	/// </summary>
	static void ClearClstFig(){
	  foreach(ACL CLstFig_ in CLstFig.LstC){
		  if((float)Math.Round(TopYfig(CLstFig_)+((Vector3)CLstFig_.l).y,1)<minYpanel){
			  ToHeap(CLstFig_);
			  CLstFig.LstC.Remove(CLstFig_);
			  return;
			}
		}
	}
	
	/// <summary>
	/// Returns the first list with the given tag, or a new empty list, so figures without that tag
	/// add no points to the checks.
	/// </summary>
	static List<Vector2> LstVector2(string type,ACL C){
	  foreach(ACL C_ in C.LstC){
		  if(C_.t==type)return C_.l as List<Vector2>;
		}
		return new List<Vector2>();
	}
	
	/// <summary>
	/// Assigns stop from the overlap test: a fresh figure overlapping the stack ends the round and
	/// reports it through GO.ONrepStop.
	/// </summary>
	static void Stop(){
		if(stop=!CheckClstFig()){GO.ONrepStop();}
	}
	/// <summary>
	/// Winning stops the round and raises the target by 10. The new target is drawn only when Refr
	/// calls MaxCount.
	/// </summary>
	static void Win(){
		if(count==max_count){max_count+=10;GO.ONwin();stop=true;}
	}
	//
	static void Speed(){
		// Checks the highest threshold first, so count 35 gives 0.35 s per step. At count 10 or
		// below the interval is left unchanged.
		if(count>level9){speed=10f/100f;}
		else if(count>level8){speed=12f/100f;}
		else if(count>level7){speed=16f/100f;}
		else if(count>level6){speed=20f/100f;}
		else if(count>level5){speed=25f/100f;}
		else if(count>level4){speed=30f/100f;}
		else if(count>level3){speed=35f/100f;}
		else if(count>level2){speed=40f/100f;}
		else if(count>level1){speed=45f/100f;}
	}
	static void CreateLstStepCenterPanel(){
		float y=(float)Math.Round(minYpanel+0.2f,1);
		// Produces x from -2.0 to 2.0 in 0.4 steps, which is 11 centers at y=-4.4. Rounding each x
		// keeps the loop from drifting past the last center.
		for(float x=(float)Math.Round(minXpanel+0.2f,1);x<maxXpanel;x=(float)Math.Round(x+0.4f,1)){
			LstStepCenterPanel.Add(new Vector2(x,y));
		}
	}
	
	static void InitCamera(){
	  	GameObject go_Mcam=GameObject.Find("Main Camera");
		// Throws so that Start's handler reports the failure instead of continuing without a
		// camera.
		if(go_Mcam==null){throw new Exception("Camera is absent");}
		go_Mcam.isStatic=true;
		go_Mcam.transform.position=beginCamera;
		Camera cam=go_Mcam.GetComponent<Camera>();
		cam.orthographic=true;
		cam.clearFlags=CameraClearFlags.SolidColor;
		cam.backgroundColor=GO.Color_bg1;
	}
}
