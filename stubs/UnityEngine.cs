// Stand-in for the Unity engine, which can't run here: the members that the scripts call, and
// Engine, which plays the host's part (one open scene, its frames, coroutines and level loads).
// A rotation is kept per object in world space and is not handed down to its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public struct Vector3 {
	
	public float x, y, z;
	
	public Vector3(float x, float y, float z){
		this.x = x; this.y = y; this.z = z;
	}
	
	public static Vector3 operator +(Vector3 a, Vector3 b){
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}
	
	public static Vector3 operator -(Vector3 a, Vector3 b){
		return a + -b;
	}
	
	public static Vector3 operator -(Vector3 a){
		return new Vector3(-a.x, -a.y, -a.z);
	}
	
	public static float Dot(Vector3 a, Vector3 b){
		return a.x * b.x + a.y * b.y + a.z * b.z;
	}
	
	public static float Distance(Vector3 a, Vector3 b){
		Vector3 d = a - b;
		return (float)Math.Sqrt(Dot(d, d));
	}
}

public struct Quaternion {
	
	public float x, y, z, w;
	
	public Quaternion(float x, float y, float z, float w){
		this.x = x; this.y = y; this.z = z; this.w = w;
	}
	
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	
	public static Quaternion operator *(Quaternion a, Quaternion b){
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
							  a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
							  a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
							  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	
	// Turns v: v + w t + u x t, with u the vector part and t = 2 u x v.
	public static Vector3 operator *(Quaternion q, Vector3 v){
		float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
		return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty,
						   v.y + q.w * ty + q.z * tx - q.x * tz,
						   v.z + q.w * tz + q.x * ty - q.y * tx);
	}
	
	// Degrees about z, then about x, then about y.
	public static Quaternion Euler(float x, float y, float z){
		return about(y, 0, 1, 0) * about(x, 1, 0, 0) * about(z, 0, 0, 1);
	}
	
	static Quaternion about(float degrees, float ax, float ay, float az){
		float s = (float)Math.Sin(degrees * Math.PI / 360);
		return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Math.PI / 360));
	}
	
	// Degrees between two rotations; neither the length nor the sign of the components counts.
	public static float Angle(Quaternion a, Quaternion b){
		double cos = Math.Abs(dot(a, b)) / Math.Sqrt(dot(a, a) * dot(b, b));
		return cos >= 1 ? 0 : (float)(Math.Acos(cos) * 360 / Math.PI);
	}
	
	static double dot(Quaternion a, Quaternion b){
		return (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z + (double)a.w * b.w;
	}
}

public static class Mathf {
	
	// A critically damped spring toward target, solved exactly over Time.deltaTime; it settles
	// in about smoothTime seconds and never passes the target.
	public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime){
		double omega = 2 / Math.Max(smoothTime, 0.0001f), dt = Time.deltaTime;
		double offset = current - target, push = currentVelocity + omega * offset, fade = Math.Exp(-omega * dt);
		double next = (offset + push * dt) * fade;
		currentVelocity = (float)((currentVelocity - omega * push * dt) * fade);
		if(next * offset < 0){
			next = 0;
			currentVelocity = 0;
		}
		return (float)(target + next);
	}
	
	// SmoothDamp toward target taken the short way round 360 degrees.
	public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime){
		double delta = target - current;
		delta -= 360 * Math.Floor((delta + 180) / 360);
		return SmoothDamp(current, (float)(current + delta), ref currentVelocity, smoothTime);
	}
}

public static class Random {
	
	static readonly System.Random source = new System.Random();
	
	public static float value { get { return (float)source.NextDouble(); } }
}

public static class Time {
	
	public static float deltaTime;
}

public class WaitForSeconds {
	
	public readonly float seconds;
	
	public WaitForSeconds(float seconds){
		this.seconds = seconds;
	}
}

public struct Color {
	
	public float r, g, b, a;
	
	public Color(float r, float g, float b, float a){
		this.r = r; this.g = g; this.b = b; this.a = a;
	}
}

public class Material {
	
	readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
	
	public Color GetColor(string name){
		return colors[name];
	}
	
	public void SetColor(string name, Color color){
		colors[name] = color;
	}
}

public class Object {
	
	public static implicit operator bool(Object o){
		return o is not null;
	}
}

public class Component : Object {
	
	public GameObject gameObject;
	
	public Transform transform { get { return gameObject.transform; } }
	
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	
	public T GetComponent<T>() where T : Component {
		return gameObject.GetComponent<T>();
	}
}

public class Renderer : Component {
	
	public Material material = new Material();
}

public class Light : Component {
	
	public float intensity = 1;
}

public class Transform : Component {
	
	public Vector3 localPosition;
	public Vector3 localScale = new Vector3(1, 1, 1);
	public Quaternion rotation = Quaternion.identity;
	readonly List<Transform> children = new List<Transform>();
	Transform _parent;
	
	public Transform parent {
		get { return _parent; }
		set {
			if(_parent) _parent.children.Remove(this);
			_parent = value;
			if(value) value.children.Add(this);
		}
	}
	
	public Vector3 position { get { return _parent ? _parent.position + localPosition : localPosition; } }
	
	public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
	
	public void Rotate(float x, float y, float z){
		rotation = rotation * Quaternion.Euler(x, y, z);
	}
	
	public void Translate(float x, float y, float z){
		localPosition = localPosition + rotation * new Vector3(x, y, z);
	}
	
	// Turns forward toward the target with no roll, the world's up kept up.
	public void LookAt(Transform target){
		Vector3 d = target.position - position;
		double pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), yaw = Math.Atan2(d.x, d.z);
		rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
	}
	
	public Transform FindChild(string name){
		return children.Find(c => c.gameObject.name == name);
	}
}

public class GameObject : Object {
	
	public string name;
	public readonly Transform transform;
	internal readonly List<Component> components = new List<Component>();
	bool active = true;
	
	public GameObject(string name){
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}
	
	public T AddComponent<T>() where T : Component, new() {
		T component = new T();
		component.gameObject = this;
		components.Add(component);
		return component;
	}
	
	public T GetComponent<T>() where T : Component {
		return (T)components.Find(c => c is T);
	}
	
	public void SetActive(bool value){
		active = value;
	}
	
	bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
	
	string path { get { return transform.parent ? transform.parent.gameObject.path + "/" + name : name; } }
	
	// An active object whose chain of names from the root ends with path.
	public static GameObject Find(string path){
		return Engine.objects.Find(o => o.activeInHierarchy && ("/" + o.path).EndsWith("/" + path, StringComparison.Ordinal));
	}
}

public class MonoBehaviour : Component {
	
	internal bool started;
	
	// Runs the named method up to its first yield; Engine.Frame goes on with it when it is due.
	public void StartCoroutine(string methodName){
		Engine.resume((IEnumerator)Engine.method(this, methodName).Invoke(this, null));
	}
}

public static class Application {
	
	public static string loadedLevelName;
	
	// No scene files exist: the name is kept, and the open scene is dropped at the frame's end.
	public static void LoadLevel(string name){
		loadedLevelName = name;
		Engine.leaving = true;
	}
}

// The host's part: the one open scene and its frames.
public static class Engine {
	
	internal static readonly List<GameObject> objects = new List<GameObject>();
	static readonly List<(IEnumerator routine, double due)> waiting = new List<(IEnumerator, double)>();
	static double now;
	internal static bool leaving;
	
	// Empties the scene and the clock, as when the program starts.
	public static void Reset(){
		now = 0;
		Application.loadedLevelName = null;
		leave();
	}
	
	static void leave(){
		objects.Clear();
		waiting.Clear();
		leaving = false;
	}
	
	// One frame of the given seconds: Start once on each new behaviour, then Update, the
	// coroutines that are due, LateUpdate, and last a level load.
	public static void Frame(float seconds){
		Time.deltaTime = seconds;
		now += seconds;
		List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		foreach(MonoBehaviour b in behaviours.Where(b => !b.started)){
			b.started = true;
			call(b, "Start");
		}
		behaviours.ForEach(b => call(b, "Update"));
		foreach(var w in waiting.Where(w => w.due <= now).ToList()){
			waiting.Remove(w);
			resume(w.routine);
		}
		behaviours.ForEach(b => call(b, "LateUpdate"));
		if(leaving) leave();
	}
	
	internal static void resume(IEnumerator routine){
		if(routine.MoveNext()) waiting.Add((routine, now + ((WaitForSeconds)routine.Current).seconds));
	}
	
	internal static MethodInfo method(MonoBehaviour b, string name){
		return b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}
	
	static void call(MonoBehaviour b, string name){
		method(b, name)?.Invoke(b, null);
	}
}

}
