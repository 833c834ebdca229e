// The host: it does the engine's part of running the game. It calls the game's start, runs frames,
// relays mouse commands typed one a line on standard input, and prints the screen as text.
// Usage: dotnet run --project examples/play -- [SAVEDIR]
// Commands: wait S | click NAME | move X Y | press | type NAME TEXT | slide NAME VALUE | toggle NAME | show | sprites | quit
using System;
using System.Globalization;
using UnityEngine;

class Program {

	static void Main(string[] args){
		if(args.Length > 0){
			Application.persistentDataPath = System.IO.Path.GetFullPath(args[0]);
		}
		Engine.onLog = Console.WriteLine;
		scenes.start();
		string line;
		while(!Engine.hasQuit() && (line = Console.ReadLine()) != null){
			string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if(w.Length == 0){
				continue;
			}
			switch(w[0]){
				case "wait":
					Engine.runSeconds(num(w[1]));
					break;
				case "click":
				case "toggle":
					GameObject go = find(w[1]);
					if(go){
						Engine.click(go);
					}
					break;
				case "move":
					Engine.moveMouse(num(w[1]), num(w[2]));
					Engine.runFrames(1);
					break;
				case "press":
					Engine.pressMouse();
					Engine.runFrames(1);
					Engine.releaseMouse();
					Engine.runFrames(1);
					break;
				case "type":
					GameObject input = find(w[1]);
					if(input){
						input.GetComponent<tk2dUITextInput>().Text = w.Length > 2 ? w[2] : string.Empty;
					}
					break;
				case "slide":
					GameObject bar = find(w[1]);
					if(bar){
						bar.GetComponent<tk2dUIScrollbar>().Value = num(w[2]);
					}
					break;
				case "show":
					Console.WriteLine("scene: " + Engine.getSceneName());
					foreach(GameObject o in Engine.getObjects()){
						if(!o.activeInHierarchy || !o.renderer.enabled){
							continue;
						}
						tk2dTextMesh t = o.GetComponent<tk2dTextMesh>();
						EffectManager e = o.GetComponent<EffectManager>();
						string text = t ? t.text : e ? e.Text : string.Empty;
						if(text != string.Empty){
							Console.WriteLine(o.name + ": " + text);
						}
					}
					break;
				case "sprites":
					foreach(GameObject o in Engine.getObjects()){
						tk2dSprite s = o.GetComponent<tk2dSprite>();
						if(s && o.activeInHierarchy && o.renderer.enabled){
							Vector3 p = o.transform.position;
							Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.#} {3:0.#}", o.name, s.CurrentSprite.name, p.x, p.y));
						}
					}
					break;
				case "quit":
					return;
				default:
					Console.WriteLine("unknown command: " + w[0]);
					break;
			}
		}
	}
	
	static float num(string s){
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
	
	static GameObject find(string name){
		GameObject go = GameObject.Find(name);
		if(!go){
			Console.WriteLine("not found: " + name);
		}
		return go;
	}
}
