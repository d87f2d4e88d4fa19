// Stand-in for Unity's engine: objects, their components and transforms, and the frame loop of Unity's player.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine{

	public class Component{
		public GameObject gameObject{get;internal set;}
		internal virtual void Added(){}
	}

	public class GameObject{
		public static readonly List<GameObject> all=new List<GameObject>(); // every object made, for Find and the host
		internal List<Component> LstC=new List<Component>();
		public string name;
		public bool isStatic;
		public Transform transform=new Transform();
		public GameObject(string name){this.name=name;all.Add(this);}
		public T AddComponent<T>() where T:Component,new(){
			T c=new T();c.gameObject=this;LstC.Add(c);c.Added();
			return c;
		}
		public T GetComponent<T>() where T:Component{
			foreach(Component c in LstC)if(c is T t)return t;
			return null;
		}
		public static GameObject Find(string name){
			foreach(GameObject go in all)if(go.name==name)return go;
			return null;
		}
	}

	public class Transform{
		public Vector3 position;
		public Vector3 localScale=new Vector3(1f,1f,1f);
		public Vector3 eulerAngles;
		public void Rotate(Vector3 axis,float angle){
			Vector3 e=eulerAngles;
			eulerAngles=new Vector3(Deg(e.x+axis.x*angle),Deg(e.y+axis.y*angle),Deg(e.z+axis.z*angle));
		}
		static float Deg(float a){return (a%360f+360f)%360f;}
	}

	public class MonoBehaviour:Component{
		bool started;
		// One frame of the given length: Start once on each new behaviour, then Update on each, then that frame's input is gone.
		public static void RunFrame(float deltaTime){
			Time.deltaTime=deltaTime;
			List<MonoBehaviour> LstB=new List<MonoBehaviour>();
			foreach(GameObject go in GameObject.all)foreach(Component c in go.LstC)if(c is MonoBehaviour b)LstB.Add(b);
			foreach(MonoBehaviour b in LstB)if(!b.started){b.started=true;b.Call("Start");}
			foreach(MonoBehaviour b in LstB)b.Call("Update");
			Input.Clear();
		}
		void Call(string name){
			MethodInfo m=GetType().GetMethod(name,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
			if(m!=null)m.Invoke(this,null);
		}
	}
}
