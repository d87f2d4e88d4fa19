/*
 * Drives the game through the stub engine as the example host does. The static constructor builds
 * the scene and records the first screen. Each test then presses keys, clicks or touches, runs
 * frames of chosen lengths, and checks the positions, angles and images of objects found by name.
 * A seeded Random fixes the order of the figures. The shared static state depends on xUnit's
 * default of running a class's tests one after another.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// One game for the whole run, started as the example starts it: Init keeps its state in static fields,
// so each test brings it back to a fresh game with the refr button.
public class GameTests{
	static readonly string start;
	/// <summary>
	/// Runs once, before the first test. One 0.02 s frame lets every behaviour's Start run before
	/// the screen is captured.
	/// </summary>
	static GameTests(){
		Program.Scene();
		MonoBehaviour.RunFrame(0.02f);
		start=Program.Screen();
	}

	static void Frame(float dt){MonoBehaviour.RunFrame(dt);}
	static void Step(){Frame(0.6f);} // one step of the falling figure
	/// <summary>
	/// RunFrame clears input after Update, so each press needs its own frame. A length of 0 lets no
	/// fall time pass.
	/// </summary>
	static void Key(KeyCode key,int n=1){for(int i=0;i<n;i++){Input.Press(key);Frame(0f);}}
	static void Click(float x,float y){Input.Click(new Vector3(x,y,0f));Frame(0f);}
	// A new game with the figures in the seed's order, its first figure shown.
	static void Fresh(int seed){Frame(0.31f);Click(370,970);Frame(0.31f);UnityEngine.Random.InitState(seed);Step();}
	/// <summary>
	/// Writes Init's private static count by reflection, so a test can start at the 10th or 100th
	/// figure.
	/// </summary>
	static void SetCount(int n){typeof(Init).GetField("count",BindingFlags.NonPublic|BindingFlags.Static).SetValue(null,n);}
	static Vector3 P(GameObject go){return go.transform.position;}
	static Vector3 P(string name){return P(GameObject.Find(name));}
	static Vector3 V(float x,float y,float z=0f){return new Vector3(x,y,z);}
	static byte[] Img(GameObject go){return go.GetComponent<SpriteRenderer>().sprite.texture.png;}
	/// <summary>
	/// Matches y exactly, so the value passed must equal the stored float, as 4.75f does.
	/// </summary>
	static GameObject At(string name,float y){return GameObject.all.Find(go=>go.name==name&&P(go).y==y);}
	// The falling figure: the highest one out of the heap.
	static GameObject Fig(){
		GameObject f=null;
		// Objects parked at x 100 are out of play, so x < 100 leaves them out. The highest
		// remaining object wins.
		foreach(GameObject go in GameObject.all)if(char.IsDigit(go.name[0])&&P(go).x<100f&&(f==null||P(go).y>P(f).y))f=go;
		return f;
	}
	// Steps until the next figure appears: the counter changes.
	static void Land(){byte[] c=Img(GameObject.Find("c0"));for(int n=0;n<100&&Img(GameObject.Find("c0"))==c;n++)Step();}

	[Fact]
	public void Start(){
		Camera cam=Camera.main;
		Assert.True(cam.orthographic);
		Assert.Equal(CameraClearFlags.SolidColor,cam.clearFlags);
		Assert.Equal(GO.Color_bg1,cam.backgroundColor);
		// Each line is matched with its newline, so it cannot match as the start of a longer line.
		foreach(string l in new[]{"Main Camera 0 0 -10 rot 0 scale 1 1","bg2 0 0 1 rot 0 scale 1 1 colour 188,165,116,255",
			"backspace -2 4.7 -1 rot 0 scale 1.7 1.7 Res.backspace","question -1.1 4.7 -1 rot 0 scale 1.7 1.7 Res.question","refr 1.3 4.7 -1 rot 0 scale 1.7 1.7 Res.refr",
			"ver2 -1.62 4.7 0 rot 0 scale 0.8 0.8 Res.c2","ver1 -1.54 4.7 0 rot 0 scale 0.8 0.8 Res.point","ver0 -1.46 4.7 0 rot 0 scale 0.8 0.8 Res.c3",
			"u 0 0.65 0 rot 0 scale 1 1 colour 0,0,0,0","d 0 -4 0 rot 0 scale 1 1 colour 0,0,0,0",
			"c0 2.1 4.4 0 rot 0 scale 1.3 1.3 Res.c0","c1 1.9 4.4 0 rot 0 scale 1.3 1.3 Res.c0","c2 1.7 4.4 0 rot 0 scale 1.3 1.3 Res.c0",
			"c0 2.1 4.75 0 rot 0 scale 1.3 1.3 Res.c0","c1 1.9 4.75 0 rot 0 scale 1.3 1.3 Res.c0","c2 1.7 4.75 0 rot 0 scale 1.3 1.3 Res.c1"})
			Assert.Contains(l+"\n",start);
		// r and l lie 2.65 from the camera, beyond Screen's 2.4 window, so they are checked by
		// position instead.
		Assert.Equal(V(2.65f,-0.5f),P("r"));
		Assert.Equal(V(-2.65f,-0.5f),P("l"));
	}

	[Fact]
	public void NoCameraAndFrameError(){
		GameObject cam=GameObject.Find("Main Camera");
		// Without the camera, Camera.main is null. The extra Init runs its Start in the next
		// frame. finally puts the camera back first, because Camera.main takes the first camera in
		// all.
		GameObject.all.Remove(cam);
		GameObject go=new GameObject("Init");go.AddComponent<Init>();
		try{
			Frame(0f);
			Assert.Equal(V(0f,5f,1f),P("repStart"));
			Click(240,500); // no camera to cast the ray from
			Assert.Equal(V(0f,4.9f,1f),P("repUpdate"));
			GO.OFFrepUpdate();
			Click(240,500);
			Assert.Equal(V(100f,10f,10f),P("repUpdate")); // shown once
		}finally{GameObject.all.Remove(go);GameObject.all.Insert(0,cam);}
	}

	[Fact]
	public void Falling(){
		Fresh(0);
		GameObject f=Fig();
		Assert.Equal(V(0f,4.8f),P(f));
		Assert.Same(Res.c1,Img(GameObject.Find("c0")));
		// Time adds across frames: 0.49 s alone moves nothing, but 0.49 s plus 0.02 s moves the
		// figure one 0.2 cell.
		Frame(0.49f);
		Assert.Equal(V(0f,4.8f),P(f));
		Frame(0.02f);
		Assert.Equal(V(0f,4.6f),P(f));
	}

	[Fact]
	public void Move(){
		Fresh(0);
		GameObject f=Fig();
		Key(KeyCode.LeftArrow);
		Assert.Equal(-0.2f,P(f).x);
		Key(KeyCode.RightArrow);
		Assert.Equal(0f,P(f).x);
		// Pixel x 40 maps to -2 and 450 to 2.1, left and right of the camera. The 0.19 s frame
		// passes the 0.18 s wait.
		Click(40,400);
		Click(40,400); // within 0.18 s: ignored
		Assert.Equal(-0.2f,P(f).x);
		Frame(0.19f);
		Input.BeginTouch(new Vector2(450,400));Frame(0f);
		Assert.Equal(0f,P(f).x);
	}

	[Fact]
	public void Rotate(){
		Fresh(0);
		GameObject f=Fig();
		Key(KeyCode.UpArrow);
		Assert.Equal(90f,f.transform.eulerAngles.z);
		Frame(0.19f);
		// Pixel (240, 565) maps to (0, 0.65), where u sits.
		Click(240,565);
		Assert.Equal(180f,f.transform.eulerAngles.z);
	}

	[Fact]
	public void Drop(){
		Fresh(0);
		GameObject f=Fig();
		Key(KeyCode.DownArrow);
		Assert.Equal(4f,P(f).y);
		// Each drop lowers the figure by 0.8. Pixel (240, 100) maps to (0, -4), where d sits.
		Click(240,100);
		Assert.Equal(3.2f,P(f).y);
	}

	[Fact]
	public void Land_OnTheFloorAndOnAFigure(){
		Fresh(10); // f4, f4
		GameObject f=Fig();
		Land();
		Assert.Equal(V(0f,-3.8f),P(f));
		GameObject g=Fig();
		Assert.NotSame(f,g);
		Assert.Equal(V(0f,4.8f),P(g));
		Land();
		Assert.Equal(V(0f,-2.2f),P(g));
	}

	[Fact]
	public void WallAndPile_StopMoveAndTurn(){
		Fresh(10); // f4, f4
		GameObject f=Fig();
		// Ten steps of 0.2 reach -2, so the eleventh press is refused at the wall.
		Key(KeyCode.LeftArrow,11);
		Assert.Equal(-2f,P(f).x);
		Key(KeyCode.UpArrow);
		Assert.Equal(0f,f.transform.eulerAngles.z);
		Key(KeyCode.RightArrow,10);
		Land();
		GameObject g=Fig();
		Key(KeyCode.RightArrow,2);
		while(P(g).y>-3.8f)Step();
		// g landed beside f, so the move left and the turn are both refused.
		Key(KeyCode.LeftArrow);
		Key(KeyCode.UpArrow);
		Assert.Equal(V(0.4f,-3.8f),P(g));
		Assert.Equal(0f,g.transform.eulerAngles.z);
	}

	[Fact]
	public void BottomRow_MovesThePileDown_SunkenFigureBackToHeap(){
		Fresh(183952); // f4, f4, f1, f4, f4, f4, f4, any, f4
		GameObject i=Fig();
		Key(KeyCode.UpArrow);Key(KeyCode.LeftArrow,7);Land();
		Key(KeyCode.UpArrow);Key(KeyCode.RightArrow);Land();
		GameObject t=Fig();
		Key(KeyCode.RightArrow,8);Land(); // 4+4+3 cells: the row is full
		Assert.Equal(V(-1.4f,-4.8f),P(i));
		Assert.Equal(V(1.6f,-4.6f),P(t));
		Key(KeyCode.RightArrow,10);Land();
		Key(KeyCode.UpArrow);Key(KeyCode.LeftArrow,7);Land();
		Key(KeyCode.UpArrow);Key(KeyCode.RightArrow);Land();
		Key(KeyCode.RightArrow,6);Land(); // full again: i sinks under the floor
		// The sunken figure is parked at (100, 10) and then comes back as a later falling figure
		// at the top, unrotated.
		Step();
		Assert.Equal(V(100f,10f),P(i));
		Land();
		Assert.Same(i,Fig());
		Assert.Equal(V(0f,4.8f),P(i));
		Assert.Equal(0f,i.transform.eulerAngles.z);
	}

	[Fact]
	public void GameOver(){
		Fresh(0);
		// While repStop does not exist, ?. gives null, which is not 4.9, so stepping goes on.
		for(int n=0;n<500&&GameObject.Find("repStop")?.transform.position.y!=4.9f;n++)Step();
		Assert.Equal(V(0f,4.9f,1f),P("repStop"));
		GameObject f=Fig();
		Vector3 p=P(f);
		// After game over, neither keys nor time move the figure, and no new figure appears.
		Key(KeyCode.LeftArrow);
		Step();
		Assert.Equal(p,P(f));
		Assert.Same(f,Fig());
	}

	[Fact]
	public void Speed_ShorterAfterTenFigures(){
		Fresh(0);
		SetCount(9);
		Land(); // the 10th
		// After the 10th landing, 0.46 s leaves the new figure at 4.8. After the 11th, the same
		// wait moves it.
		Frame(0.46f);
		Assert.Equal(4.8f,P(Fig()).y);
		Land(); // the 11th
		Frame(0.46f);
		Assert.Equal(4.6f,P(Fig()).y);
	}

	[Fact]
	public void Win_ThenNewGame(){
		Fresh(0);
		SetCount(99);
		Land(); // the 100th
		Assert.Equal(V(0f,0f,-3f),P("win"));
		GameObject f=Fig();
		Vector3 p=P(f);
		Step();
		Assert.Equal(p,P(f));
		// Fresh moves win back out and restores the counter images.
		Fresh(0);
		Assert.Equal(V(100f,10f,10f),P("win"));
		Assert.Same(Res.c1,Img(GameObject.Find("c0")));
		Assert.Same(Res.c1,Img(At("c2",4.75f)));
		Assert.Same(Res.c1,Img(At("c1",4.75f)));
		Assert.Same(Res.c0,Img(At("c0",4.75f)));
	}

	[Fact]
	public void Links_AndTheButtonPress(){
		TextWriter o=Console.Out;
		StringWriter w=new StringWriter();
		// The stub's OpenURL prints its link, so output is captured. Pixel (40, 970) maps to
		// backspace at (-2, 4.7) and (130, 970) maps to question at (-1.1, 4.7).
		Console.SetOut(w);
		try{
			Frame(0.31f);
			Click(40,970);
			// A click shrinks the button by 1.3, and after 0.31 s it is back to its full scale.
			Assert.Equal(1.7f/1.3f,GameObject.Find("backspace").transform.localScale.x);
			Frame(0.31f);
			Assert.Equal(1.7f,GameObject.Find("backspace").transform.localScale.x);
			Click(130,970);
			Key(KeyCode.Backspace);
			Key(KeyCode.Question);
		}finally{Console.SetOut(o);}
		string portal="OpenURL https://games.example/GP/GamePortal/index.html\n",about="OpenURL https://games.example/Pg/Index/PgF-PgFGP_TetrisAbout-GP\n";
		Assert.Equal(portal+about+portal+about,w.ToString());
	}

	[Fact]
	public void Quit_EscapeAndQ(){
		int n=0;
		Action q=()=>n++;
		Application.quitting+=q;
		Key(KeyCode.Escape);
		Key(KeyCode.Q);
		// The handler is removed so that quits in later tests are not counted.
		Application.quitting-=q;
		Assert.Equal(2,n);
	}
}
