// A small working replacement for the iTween plug-in, which can't be had here, written from its callers in src/.
// Each call adds a tween to the object: it waits "delay" seconds, takes its start values, runs for "time" seconds
// along the curve that "easeType" names and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	string Kind;
	Hashtable Arguments;
	float Elapsed;
	bool Running;
	Vector3 From, To;

	public static Hashtable Hash(params object[] args){
		Hashtable Table = new Hashtable();
		for(int i = 0; i < args.Length; i += 2){
			Table[args[i]] = args[i + 1];
		}
		return Table;
	}

	// Turns by the x, y and z given in revolutions.
	public static void RotateBy(GameObject target, Hashtable args) => Add(target, "rotate", args);

	public static void MoveTo(GameObject target, Hashtable args) => Add(target, "move", args);

	// Changes the colour of the object's TextMesh to the r, g and b given.
	public static void ColorTo(GameObject target, Hashtable args) => Add(target, "color", args);

	static void Add(GameObject Target, string Kind, Hashtable Arguments){
		iTween Tween = Target.AddComponent<iTween>();
		(Tween.Kind, Tween.Arguments) = (Kind, Arguments);
	}

	float Value(string Name, float Default) => Arguments.ContainsKey(Name) ? Convert.ToSingle(Arguments[Name]) : Default;

	// Axes that are not given stay where they start.
	float Goal(string Name, float Start) => Kind == "rotate" ? Start + Value(Name, 0) * 360 : Value(Name, Start);

	Vector3 Read(){
		Color Now = Kind == "color" ? GetComponent<TextMesh>().color : new Color();
		return Kind == "move" ? transform.position : Kind == "rotate" ? transform.eulerAngles : new Vector3(Now.r, Now.g, Now.b);
	}

	void Write(Vector3 Now){
		if(Kind == "move"){
			transform.position = Now;
		}
		else if(Kind == "rotate"){
			transform.eulerAngles = Now;
		}
		else{
			GetComponent<TextMesh>().color = new Color(Now.x, Now.y, Now.z);
		}
	}

	void Update(){
		Elapsed += Time.deltaTime;
		float Delay = Value("delay", 0);
		if(Elapsed < Delay){
			return;
		}
		if(!Running){
			Running = true;
			From = Read();
			string[] Names = Kind == "color" ? new[]{ "r", "g", "b" } : new[]{ "x", "y", "z" };
			To = new Vector3(Goal(Names[0], From.x), Goal(Names[1], From.y), Goal(Names[2], From.z));
		}
		float Progress = Math.Min((Elapsed - Delay) / Value("time", 1), 1);
		Write(Progress < 1 ? From + (To - From) * Ease((string) Arguments["easeType"], Progress) : To);
		if(Progress >= 1){
			gameObject.Components.Remove(this);
		}
	}

	// Each curve runs from 0 at the start to 1 at the end; the easeInOut ones are the ease-in half mirrored.
	static float Ease(string Name, float t){
		if(Name == "spring"){
			return 1 - (1 - t) * (1 - t) * MathF.Cos(3 * MathF.PI * t);
		}
		return t < 0.5f ? EaseIn(Name, 2 * t) / 2 : 1 - EaseIn(Name, 2 - 2 * t) / 2;
	}

	static float EaseIn(string Name, float t){
		switch(Name.Replace("easeInOut", "")){
			case "Quad": return t * t;
			case "Cubic": return t * t * t;
			case "Quart": return t * t * t * t;
			case "Quint": return t * t * t * t * t;
			case "Sine": return 1 - MathF.Cos(t * MathF.PI / 2);
			case "Circ": return 1 - MathF.Sqrt(1 - t * t);
			case "Expo": return (MathF.Pow(2, 10 * t) - 1) / 1023;
			case "Back": return t * t * (2.70158f * t - 1.70158f);
			case "Bounce": return MathF.Abs(MathF.Cos((1 - t) * MathF.PI * 2.5f)) * t * t;
			case "Elastic": return MathF.Cos(t * MathF.PI * 6) * t * t * t;
			case "linear":
			default: return t;
		}
	}
}
