// The start: it does the engine's part for src/, turning typed lines into input and printing what the game shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	public static EnvelopeGame Game;
	public static GameObject Figure;

	static void Main(){
		Build();
		Print();
		while(Console.ReadLine() is string Line){
			Do(Line);
			if(Application.HasQuit){
				Console.WriteLine("quit");
				return;
			}
			Print();
		}
	}

	// Clears the engine's state, builds the scene and runs its first frame.
	public static void Build(){
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.HasQuit = false;
		GameObject Tile = new GameObject(), Label = new GameObject();
		Tile.AddComponent<Collider>();
		Tile.AddComponent<EnvelopePuck>();
		Label.AddComponent<TextMesh>();
		// The prefabs leave the scene with all else: they are never updated or hit.
		Engine.Scene.Clear();
		Camera.main = new GameObject().AddComponent<Camera>();
		Camera.main.transform.position = new Vector3(0, 0, -10);
		Game = Camera.main.gameObject.AddComponent<EnvelopeGame>();
		Game.PuckPrefab = Tile;
		Game.PuckTextPrefab = Label;
		Game.PuckContainer = new GameObject();
		foreach(string Name in new[]{ "Reset", "Round" }){
			GameObject Button = (GameObject) UnityEngine.Object.Instantiate(Tile, new Vector3(4, Name == "Reset" ? 1 : -1, 0), Quaternion.identity);
			GameObject Text = (GameObject) UnityEngine.Object.Instantiate(Label, Button.transform.position, Quaternion.identity);
			Text.transform.parent = Button.transform;
			Text.GetComponent<TextMesh>().text = Name;
		}
		Figure = new GameObject();
		Figure.AddComponent<DancingSumiJaki>();
		Engine.Step(0.02f);
	}

	public static void Do(string Line){
		string[] Words = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string Command = Words.FirstOrDefault();
		float Seconds = Command == "wait" ? float.Parse(Words[1]) : 0.02f;
		Application.platform = Command == "touch" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Input.MouseDown = Command == "click";
		Input.HeldButton = Command == "quit" ? "Quit" : null;
		// A click presses at its last label, a touch ends at each.
		if(Input.MouseDown || Command == "touch"){
			foreach(Vector3 Point in Words.Skip(1).DefaultIfEmpty().Select(ScreenPoint)){
				Input.mousePosition = Point;
				Input.Touches.Add(new Touch { phase = TouchPhase.Ended, position = new Vector2 { x = Point.x, y = Point.y } });
			}
		}
		for(int i = (int) Math.Round(Seconds / 0.02f); i > 0; i--){
			Engine.Step(0.02f);
		}
		Input.Touches.Clear();
		Input.MouseDown = false;
		Input.HeldButton = null;
	}

	// The screen point of the tile or button labelled Label, or of a point far from all of them.
	static Vector3 ScreenPoint(string Label){
		TextMesh Text = Engine.Scene.Select(Thing => Thing.GetComponent<TextMesh>()).FirstOrDefault(Found => Found?.text == Label);
		return Camera.main.WorldToScreenPoint(Text == null ? new Vector3(-100, -100, 0) : Text.transform.parent.position);
	}

	static void Print(){
		Vector3 Eye = Game.transform.position;
		Console.WriteLine($"camera ({Eye.x:F2}, {Eye.y:F2}, {Eye.z:F2}) final round {Game.FinalRound} dancer {Figure.transform.eulerAngles.z:F2}");
		foreach(var Row in Game.PuckContainer.transform.Children.Select(Child => Child.GetComponent<EnvelopePuck>()).GroupBy(Puck => Puck.transform.position.y)){
			Console.WriteLine(string.Join(" ", Row.Select(Puck => Puck.Number + (Puck.Flipped ? "*" : ""))));
		}
	}
}
