// Stand-in for Unity's engine: textures, sprites, box colliders, the camera and its ray. Nothing is drawn: the host prints what stands where.
namespace UnityEngine{

	public class Texture2D{
		public int width,height;
		public byte[] png; // the PNG loaded, by which the host names the image
		public Texture2D(int width,int height){this.width=width;this.height=height;}
		public bool LoadImage(byte[] data){
			if(data==null||data.Length<24||data[0]!=0x89||data[1]!='P'||data[2]!='N'||data[3]!='G')return false;
			width=data[16]<<24|data[17]<<16|data[18]<<8|data[19];
			height=data[20]<<24|data[21]<<16|data[22]<<8|data[23];
			png=data;
			return true;
		}
	}

	public class Sprite{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture,Rect rect,Vector2 pivot){return new Sprite{texture=texture,rect=rect};}
	}

	public class SpriteRenderer:Component{
		public Sprite sprite;
		public Color32 color=new Color32(255,255,255,255);
	}

	public class BoxCollider:Component{
		public Vector3 size;
		// Added to an object that shows a sprite, it takes the sprite's size: 100 pixels a unit.
		internal override void Added(){
			SpriteRenderer sr=gameObject.GetComponent<SpriteRenderer>();
			if(sr!=null&&sr.sprite!=null)size=new Vector3(sr.sprite.rect.width/100f,sr.sprite.rect.height/100f,0f);
		}
	}

	public class Camera:Component{
		// The first camera of the objects there are.
		public static Camera main{get{
			foreach(GameObject go in GameObject.all){Camera c=go.GetComponent<Camera>();if(c!=null)return c;}
			return null;
		}}
		public bool orthographic;
		public CameraClearFlags clearFlags;
		public Color32 backgroundColor;
		// The screen is 480 x 1000 pixels, 100 a unit (orthographic size 5): pixel (240, 500) is the camera's x, y, and y is up.
		public Ray ScreenPointToRay(Vector3 point){
			Vector3 c=gameObject.transform.position;
			return new Ray{origin=new Vector3(c.x+(point.x-240f)/100f,c.y+(point.y-500f)/100f,c.z)}; // along z
		}
	}

	public static class Physics{
		// Hits the box collider nearest the camera whose box, in x and y, holds the ray's point.
		public static bool Raycast(Ray ray,out RaycastHit hit){
			hit=new RaycastHit();
			float z=float.MaxValue;
			foreach(GameObject go in GameObject.all){
				BoxCollider bc=go.GetComponent<BoxCollider>();
				Transform t=go.transform;
				if(bc==null||t.position.z>=z)continue;
				if(System.Math.Abs(ray.origin.x-t.position.x)<=bc.size.x*t.localScale.x/2f&&System.Math.Abs(ray.origin.y-t.position.y)<=bc.size.y*t.localScale.y/2f){
					hit.collider=bc;z=t.position.z;
				}
			}
			return hit.collider!=null;
		}
	}
}
