// A plain stand-in for the Unity engine, which can't be had here: only the members that src/ and example/ call, and
// the scene with its frame step. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2 {
	public float x, y;
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3();
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion {
	public static Quaternion identity => new Quaternion();
}

public struct Color {
	public float r, g, b;
	public Color(float r, float g, float b){ this.r = r; this.g = g; this.b = b; }
}

public struct Ray {
	public Vector3 origin;
}

public struct RaycastHit {
	public Collider collider;
}

public struct Touch {
	public TouchPhase phase;
	public Vector2 position;
}

public enum TouchPhase { Ended }

public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

public static class Random {
	static System.Random Generator = new System.Random();
	public static int Range(int min, int max) => Generator.Next(min, max);
}

public static class Time {
	public static float deltaTime;
}

public static class Input {
	public static string HeldButton;
	public static bool MouseDown;
	public static Vector3 mousePosition;
	public static List<Touch> Touches = new List<Touch>();
	public static int touchCount => Touches.Count;
	public static bool GetButton(string buttonName) => buttonName == HeldButton;
	public static bool GetMouseButton(int button) => button == 0 && MouseDown;
	public static Touch GetTouch(int index) => Touches[index];
}

public static class Application {
	public static RuntimePlatform platform;
	public static bool HasQuit;
	public static void Quit(){ HasQuit = true; }
}

public class Object {

	// Copies the prefab with its components' field values and its children; the rotation is always identity.
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
		GameObject Original = (GameObject) original, Copy = new GameObject();
		Copy.transform.position = position;
		foreach(Component Part in Original.Components){
			Component PartCopy = (Component) Part.MemberwiseClone();
			PartCopy.gameObject = Copy;
			Copy.Components.Add(PartCopy);
		}
		foreach(Transform Child in Original.transform.Children){
			((GameObject) Instantiate(Child.gameObject, Child.position - Original.transform.position + position, rotation)).transform.parent = Copy.transform;
		}
		return Copy;
	}

	public static void DestroyObject(Object obj){
		GameObject Target = (GameObject) obj;
		Engine.Scene.Remove(Target);
		foreach(Transform Child in Target.transform.Children){
			DestroyObject(Child.gameObject);
		}
	}
}

public class GameObject : Object {
	public Transform transform;
	public List<Component> Components = new List<Component>();

	// A new GameObject joins the scene.
	public GameObject(){
		transform = new Transform { gameObject = this };
		Engine.Scene.Add(this);
	}

	public T AddComponent<T>() where T : Component, new(){
		T Part = new T { gameObject = this };
		Components.Add(Part);
		return Part;
	}

	public T GetComponent<T>() where T : Component => Components.OfType<T>().FirstOrDefault();

	public T GetComponentInChildren<T>() where T : Component {
		return GetComponent<T>() ?? transform.Children.Select(Child => Child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(Found => Found != null);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
}

// Positions are kept in world space: setting parent keeps them, and moving a transform moves its children.
public class Transform : Component {
	public List<Transform> Children = new List<Transform>();
	public Vector3 eulerAngles;
	Vector3 Position;
	Transform Parent;

	public Vector3 position {
		get { return Position; }
		set {
			Vector3 Move = value - Position;
			Position = value;
			foreach(Transform Child in Children){
				Child.position += Move;
			}
		}
	}

	public Transform parent {
		get { return Parent; }
		set {
			Parent?.Children.Remove(this);
			Parent = value;
			Parent?.Children.Add(this);
		}
	}

	public int childCount => Children.Count;
	public Transform GetChild(int index) => Children[index];

	public void DetachChildren(){
		foreach(Transform Child in Children){
			Child.Parent = null;
		}
		Children.Clear();
	}
}

public class MonoBehaviour : Component {
	internal bool Started;
}

public class Collider : Component {
}

public class TextMesh : Component {
	public string text;
	public Color color = new Color(1, 1, 1);
}

// Looks along +z with no perspective, on an 800 by 600 screen at 100 pixels a unit.
public class Camera : Component {
	public static Camera main;

	public Ray ScreenPointToRay(Vector3 position){
		return new Ray { origin = transform.position + new Vector3(position.x - 400, position.y - 300, 0) * 0.01f };
	}

	public Vector3 WorldToScreenPoint(Vector3 position){
		Vector3 Offset = (position - transform.position) * 100;
		return new Vector3(Offset.x + 400, Offset.y + 300, 0);
	}
}

public static class Physics {

	// Hits the nearest object ahead of the ray, which looks along +z, that has a Collider, taken as a unit square
	// around its position.
	public static bool Raycast(Ray ray, out RaycastHit hitInfo){
		hitInfo = new RaycastHit();
		foreach(GameObject Thing in Engine.Scene.OrderBy(Thing => Thing.transform.position.z)){
			Vector3 Offset = Thing.transform.position - ray.origin;
			if(hitInfo.collider == null && Offset.z >= 0 && Math.Abs(Offset.x) <= 0.5f && Math.Abs(Offset.y) <= 0.5f){
				hitInfo.collider = Thing.GetComponent<Collider>();
			}
		}
		return hitInfo.collider != null;
	}
}

// The stand-in's own: the scene and the frame step.
public static class Engine {
	public static List<GameObject> Scene = new List<GameObject>();

	// Calls each MonoBehaviour's Start once before its first Update, then Update; what is made during a frame joins
	// from the next one.
	public static void Step(float Seconds){
		Time.deltaTime = Seconds;
		foreach(MonoBehaviour Script in Scene.SelectMany(Thing => Thing.Components.OfType<MonoBehaviour>()).ToList()){
			if(!Script.Started){
				Script.Started = true;
				Call(Script, "Start");
			}
			Call(Script, "Update");
		}
	}

	static void Call(MonoBehaviour Script, string Name){
		Script.GetType().GetMethod(Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(Script, null);
	}
}
