// The example: does the host's part, as Unity's player would. It builds what the scene holds, runs the frames,
// turns typed commands into key presses, clicks and touches, and prints what is on the screen.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class Program{
	const float frame=0.02f;
	static bool quit=false;

	static void Main(){
		Scene();
		Application.quitting+=()=>quit=true;
		MonoBehaviour.RunFrame(frame);
		Console.WriteLine(Screen());
		string line;
		while(!quit&&(line=Console.ReadLine())!=null){
			string[] a=line.Trim().Split(' ',StringSplitOptions.RemoveEmptyEntries);
			if(a.Length==0)continue;
			if(a[0]=="wait"){
				for(float t=0f;t<F(a[1])-frame/2f;t+=frame)if(!quit)MonoBehaviour.RunFrame(frame);
			}else{
				if(a[0]=="click")Input.Click(new Vector3(F(a[1]),F(a[2]),0f));
				else if(a[0]=="touch")Input.BeginTouch(new Vector2(F(a[1]),F(a[2])));
				else Input.Press(Enum.Parse<KeyCode>(a[0]));
				MonoBehaviour.RunFrame(frame);
			}
			if(!quit)Console.WriteLine(Screen());
		}
		if(quit)Console.WriteLine("quit");
	}

	static float F(string s){return float.Parse(s,CultureInfo.InvariantCulture);}
	static string S(float f){return f.ToString(CultureInfo.InvariantCulture);}

	// What the scene holds: the camera "Main Camera" and the game.
	public static void Scene(){
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("Init").AddComponent<Init>();
	}

	// A line for each object in the camera's view: NAME X Y Z rot R scale SX SY SHOWS.
	public static string Screen(){
		string s="";
		Vector3 c=Camera.main.gameObject.transform.position;
		foreach(GameObject go in GameObject.all){
			Transform t=go.transform;
			if(Math.Abs(t.position.x-c.x)>2.4f||Math.Abs(t.position.y-c.y)>5f)continue;
			s+=go.name+" "+S(t.position.x)+" "+S(t.position.y)+" "+S(t.position.z)+" rot "+S(t.eulerAngles.z)+" scale "+S(t.localScale.x)+" "+S(t.localScale.y)+Shows(go)+"\n";
		}
		return s;
	}

	// Res.<field> for a sprite loaded from Res, colour R,G,B,A for a coloured one.
	static string Shows(GameObject go){
		SpriteRenderer sr=go.GetComponent<SpriteRenderer>();
		if(sr==null||sr.sprite==null)return "";
		foreach(FieldInfo f in typeof(Res).GetFields())if(f.GetValue(null)==sr.sprite.texture.png)return " Res."+f.Name;
		Color32 k=sr.color;
		return " colour "+k.r+","+k.g+","+k.b+","+k.a;
	}
}
