// Stand-in for Unity's engine: the value types the game's scripts use.
namespace UnityEngine{

	public struct Vector2{
		public float x,y;
		public Vector2(float x,float y){this.x=x;this.y=y;}
		public static implicit operator Vector3(Vector2 v){return new Vector3(v.x,v.y,0f);}
	}

	public struct Vector3{
		public float x,y,z;
		public Vector3(float x,float y,float z){this.x=x;this.y=y;this.z=z;}
	}

	public struct Color32{
		public byte r,g,b,a;
		public Color32(byte r,byte g,byte b,byte a){this.r=r;this.g=g;this.b=b;this.a=a;}
	}

	public struct Rect{
		public float x,y,width,height;
		public Rect(float x,float y,float width,float height){this.x=x;this.y=y;this.width=width;this.height=height;}
	}

	public struct Ray{
		public Vector3 origin;
	}

	public struct RaycastHit{
		public BoxCollider collider;
	}

	public struct Touch{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// Unity's TouchPhase also has Moved, Stationary, Ended and Canceled, but this stub has only
	/// Began.
	/// </summary>
	public enum TouchPhase{Began}
	public enum CameraClearFlags{SolidColor}
	public enum KeyCode{UpArrow,DownArrow,LeftArrow,RightArrow,Escape,Q,Backspace,Question}
}
