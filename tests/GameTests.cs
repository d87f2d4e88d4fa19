using UnityEngine;
using Xunit;

// One game for the whole run, started as the example starts it: Init keeps its state in static fields.
public class GameTests{
	static readonly string start;
	static GameTests(){
		Program.Scene();
		MonoBehaviour.RunFrame(0.02f);
		start=Program.Screen();
	}

	[Fact]
	public void Start(){
		Camera cam=Camera.main;
		Assert.True(cam.orthographic);
		Assert.Equal(CameraClearFlags.SolidColor,cam.clearFlags);
		Assert.Equal(GO.Color_bg1,cam.backgroundColor);
		foreach(string l in new[]{"Main Camera 0 0 -10 rot 0 scale 1 1","bg2 0 0 1 rot 0 scale 1 1 colour 188,165,116,255",
			"backspace -2 4.7 -1 rot 0 scale 1.7 1.7 Res.backspace","question -1.1 4.7 -1 rot 0 scale 1.7 1.7 Res.question","refr 1.3 4.7 -1 rot 0 scale 1.7 1.7 Res.refr",
			"ver2 -1.62 4.7 0 rot 0 scale 0.8 0.8 Res.c2","ver1 -1.54 4.7 0 rot 0 scale 0.8 0.8 Res.point","ver0 -1.46 4.7 0 rot 0 scale 0.8 0.8 Res.c3",
			"u 0 0.65 0 rot 0 scale 1 1 colour 0,0,0,0","d 0 -4 0 rot 0 scale 1 1 colour 0,0,0,0",
			"c0 2.1 4.4 0 rot 0 scale 1.3 1.3 Res.c0","c1 1.9 4.4 0 rot 0 scale 1.3 1.3 Res.c0","c2 1.7 4.4 0 rot 0 scale 1.3 1.3 Res.c0",
			"c0 2.1 4.75 0 rot 0 scale 1.3 1.3 Res.c0","c1 1.9 4.75 0 rot 0 scale 1.3 1.3 Res.c0","c2 1.7 4.75 0 rot 0 scale 1.3 1.3 Res.c1"})
			Assert.Contains(l+"\n",start);
		Assert.Equal(new Vector3(2.65f,-0.5f,0f),GameObject.Find("r").transform.position);
		Assert.Equal(new Vector3(-2.65f,-0.5f,0f),GameObject.Find("l").transform.position);
	}
}
