// Runs the game's own start in the engine stand-in for each test: a fresh engine, a save folder of
// its own, the shipped Assets/, and what the game logs gathered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class game : IDisposable {
	public string save = Path.Combine(Path.GetTempPath(), "match3test-" + Guid.NewGuid().ToString("N"));
	public List<string> log = new List<string>();

	public game(){
		Engine.reset();
		string dir = AppContext.BaseDirectory;
		while(!Directory.Exists(Path.Combine(dir, "Assets", "StreamingAssets"))){
			dir = Path.GetDirectoryName(dir);
		}
		Application.dataPath = Path.Combine(dir, "Assets");
		Application.persistentDataPath = save;
		Engine.onLog = log.Add;
		UnityEngine.Random.seed = 7;
	}

	public void Dispose(){
		Engine.reset();
		if(Directory.Exists(save)){
			Directory.Delete(save, true);
		}
	}

	// Starts the game at a scene, as the scenes before it would hand on to it.
	public void open(string scene, float seconds = 3){
		Directory.CreateDirectory(save);
		scenes.start();
		if(scene != "preload"){
			Application.LoadLevel(scene);
		}
		Engine.runSeconds(seconds);
		Assert.Equal(scene, Engine.getSceneName());
	}

	// A stored player, as the game writes one: level index, coins, score; hints; power-ups and buildings.
	public void player(string name, int level = 0, int coins = 0, int score = 0, int hint = 0, string pus = "0\n0\n0\n0\n0", string builds = null){
		Directory.CreateDirectory(save);
		File.WriteAllText(file("currplay.dat"), name);
		File.AppendAllText(file("playlist.dat"), name + "\n");
		File.WriteAllText(file(name + ".dat"), level + "\n" + coins + "\n" + score + "\n");
		File.WriteAllText(file("hint" + name + ".dat"), string.Join("\n", new string[15].Select(s => hint.ToString())) + "\n");
		File.WriteAllText(file("build" + name + ".dat"), pus + "\n" + (builds ?? string.Join("\n", new string[48].Select(s => "0"))) + "\n");
	}

	public string file(string name){
		return Path.Combine(save, name);
	}

	public string[] lines(string name){
		return File.ReadAllLines(file(name));
	}

	public static T find<T>(string path) where T : Component {
		GameObject go = GameObject.Find(path);
		Assert.True(go, path + " not found");
		return go.GetComponent<T>();
	}

	public static string text(string path){
		GameObject go = GameObject.Find(path);
		Assert.True(go, path + " not found");
		tk2dTextMesh t = go.GetComponent<tk2dTextMesh>();
		return t ? t.text : go.GetComponent<EffectManager>().Text;
	}

	public static void click(string path, float seconds = 1){
		GameObject go = GameObject.Find(path);
		Assert.True(go, path + " not found");
		Engine.click(go);
		Engine.runSeconds(seconds);
	}

	// A mouse press and release at a world point, as a player clicks.
	public static void press(float x, float y, float seconds = 0.2f){
		Engine.moveMouse(x, y);
		Engine.runFrames(1);
		Engine.pressMouse();
		Engine.runFrames(1);
		Engine.releaseMouse();
		Engine.runSeconds(seconds);
	}

	// Runs frames until done holds, for at most the given seconds; tells whether it came.
	public static bool until(Func<bool> done, float seconds){
		for(int f = 0; f < seconds * 30 && !done(); f++){
			Engine.runFrames(1);
		}
		return done();
	}

	public void noErrors(){
		Assert.DoesNotContain(log, l => l.Contains("Exception") || l.Contains("does not exist"));
	}
}
