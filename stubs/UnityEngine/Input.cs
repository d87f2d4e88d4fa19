// Stand-in for Unity's engine: input for one frame, time, random numbers and the application.
using System.Collections.Generic;

namespace UnityEngine{

	public static class Input{
		static List<KeyCode> LstKey=new List<KeyCode>();
		static List<Touch> LstTouch=new List<Touch>();
		static bool mouseDown;
		public static Vector3 mousePosition;
		public static int touchCount{get{return LstTouch.Count;}}
		public static Touch GetTouch(int i){return LstTouch[i];}
		public static bool GetMouseButtonDown(int button){return mouseDown&&button==0;}
		public static bool GetKeyDown(KeyCode key){return LstKey.Contains(key);}
		// The host's part: what is pressed in the next frame.
		public static void Press(KeyCode key){LstKey.Add(key);}
		public static void Click(Vector3 point){mousePosition=point;mouseDown=true;}
		public static void BeginTouch(Vector2 point){LstTouch.Add(new Touch{position=point,phase=TouchPhase.Began});}
		internal static void Clear(){LstKey.Clear();LstTouch.Clear();mouseDown=false;}
	}

	public static class Time{
		public static float deltaTime{get;internal set;}
	}

	public static class Random{
		static System.Random rnd=new System.Random();
		public static void InitState(int seed){rnd=new System.Random(seed);}
		public static int Range(int min,int max){return rnd.Next(min,max);}
	}

	public static class Application{
		public static event System.Action quitting;
		/// <summary>
		/// Unlike Unity's player, which ends the application, this Quit only raises quitting and
		/// returns, so the caller must stop the loop itself.
		/// </summary>
		public static void Quit(){if(quitting!=null)quitting();}
		public static void OpenURL(string url){System.Console.WriteLine("OpenURL "+url);} // no browser here
	}
}
