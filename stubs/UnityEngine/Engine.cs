// Stand-in for the Unity 4 engine (not rebuilt): the player loop that runs the scripts. It keeps
// Unity's rules: Awake once when first active, OnEnable/OnDisable as objects and components turn
// on and off, Start before the first Update, Update and OnGUI each frame, Invoke and coroutines on
// the game clock, sphere colliders sending trigger and collision messages after Update.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<GameObject> doomed = new List<GameObject>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int asleep;

		internal static double time;
		internal static int frameCount;

		sealed class Invocation { public MonoBehaviour owner; public string method; public double at; public float rate; }

		internal static void Register(GameObject go) { Objects.Add(go); }

		internal static void Added(Component c)
		{
			components.Add(c);
			if (asleep == 0 && c.gameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null) {
				if (!b.awoken) {
					b.awoken = true;
					Send(b, "Awake");
				}
				if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
			}
			ParticleSystem ps = c as ParticleSystem;
			if (ps != null && ps.playOnAwake) ps.Play(false);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (asleep > 0) return;
			foreach (Component c in go.components.ToList()) {
				if (active) Wake(c);
				else {
					Behaviour b = c as Behaviour;
					if (b != null && b.awoken && b.enabled) Send(b, "OnDisable");
					coroutines.RemoveAll(r => r.owner == c);
				}
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
		}

		// Scene loading: every object is created first, then woken object by object in order.
		internal static void Load(Action build)
		{
			asleep++;
			try { build(); } finally { asleep--; }
			foreach (GameObject go in Objects.ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToList()) Wake(c);
		}

		internal static void Send(Behaviour b, string method)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null) Call(mb, method);
		}

		static MethodInfo Find(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methods[(type, name)] = m;
			return m;
		}

		// Calls a message method by name, the most derived first; like Unity, an exception is logged
		// and the loop goes on.
		internal static object Call(MonoBehaviour mb, string method, object arg = null)
		{
			MethodInfo m = Find(mb.GetType(), method);
			if (m == null) return null;
			try {
				return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Host.Errors.Add(e.InnerException);
				Console.Error.WriteLine("Exception in " + mb.GetType().Name + "." + method + ": " + e.InnerException);
				return null;
			}
		}

		static void SendToObject(GameObject go, string method, object arg)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Call(mb, method, arg);
		}

		internal static void Schedule(MonoBehaviour owner, string method, float delay, float rate)
		{
			invocations.Add(new Invocation { owner = owner, method = method, at = time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); } catch (Exception e) { Host.Errors.Add(e); Console.Error.WriteLine(e); more = false; }
			if (!more) { coroutines.Remove(c); return; }
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			// Any yield other than WaitForSeconds, a nested coroutine included, resumes on the
			// next frame; Unity would wait for a nested coroutine to finish.
			c.resumeAt = wait != null ? time + wait.seconds : -frameCount - 1;
		}

		static bool Live(Component c) { return c && c.gameObject.activeInHierarchy; }

		internal static void Frame()
		{
			frameCount++;
			// The game clock advances by a fixed step, 1/30 s unless a target frame rate is set
			// (60 gives about 0.0167 s), not by real elapsed time as in Unity.
			time += 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			Input.NextFrame();

			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) {
				if (!mb.enabled || !mb.awoken || !Live(mb)) continue;
				if (!mb.started) {
					mb.started = true;
					Call(mb, "Start");
				}
				if (mb.enabled && Live(mb)) Call(mb, "Update");
			}

			Invocation due;
			while ((due = invocations.Where(i => i.at <= time).OrderBy(i => i.at).FirstOrDefault()) != null) {
				if (due.rate > 0) due.at += due.rate; else invocations.Remove(due);
				if (due.owner) Call(due.owner, due.method); else invocations.Remove(due);
			}

			foreach (Coroutine c in coroutines.ToList())
				if (!Live(c.owner)) coroutines.Remove(c);
				else if (c.resumeAt >= 0 ? c.resumeAt <= time : -c.resumeAt <= frameCount) Step(c);

			Physics();

			GUI.BeginFrame();
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) {
				if (!mb.enabled || !mb.awoken || !Live(mb)) continue;
				// OnGUI is called once per frame here, whereas Unity calls it several times a
				// frame, once for each layout, repaint and input event.
				GUI.BeginCall();
				Call(mb, "OnGUI");
			}

			foreach (GameObject go in doomed.ToList()) DestroyNow(go);
			doomed.Clear();
		}

		static bool Solid(Collider c)
		{
			Rigidbody rb = c.gameObject.rigidbody;
			return c.enabled && Live(c) && (rb == null || rb.detectCollisions);
		}

		static float WorldRadius(Collider c)
		{
			Vector3 s = c.transform.lossyScale;
			return c.radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}

		static bool Touching(Collider a, Collider b)
		{
			return Solid(a) && Solid(b) && Vector3.Distance(a.transform.position, b.transform.position) <= WorldRadius(a) + WorldRadius(b);
		}

		// Parts of one object tree (a compound body) do not meet each other.
		static void Physics()
		{
			// Unlike Unity, no Rigidbody is needed for a pair to send messages, and
			// OnCollisionStay, OnTriggerStay and OnCollisionExit are never sent.
			List<Collider> colliders = components.OfType<Collider>().Where(Solid).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (colliders[i].transform.root != colliders[j].transform.root && Touching(colliders[i], colliders[j]))
						now.Add((colliders[i], colliders[j]));

			foreach ((Collider a, Collider b) in now) {
				// Like Unity, every contact of the step is reported, unless a handler took a side away.
				if (contacts.Contains((a, b)) || !Solid(a) || !Solid(b)) continue;
				if (a.isTrigger || b.isTrigger) {
					SendToObject(a.gameObject, "OnTriggerEnter", b);
					SendToObject(b.gameObject, "OnTriggerEnter", a);
				} else {
					SendToObject(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
					SendToObject(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
				}
			}
			foreach ((Collider a, Collider b) in contacts)
				if (!now.Contains((a, b)) && Solid(a) && Solid(b) && (a.isTrigger || b.isTrigger)) {
					SendToObject(a.gameObject, "OnTriggerExit", b);
					SendToObject(b.gameObject, "OnTriggerExit", a);
				}
			contacts = now;
		}

		internal static void MouseDown(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (mb.enabled) Call(mb, "OnMouseDown");
		}

		internal static void Destroy(GameObject go) { if (go && !doomed.Contains(go)) doomed.Add(go); }

		static void DestroyNow(GameObject go)
		{
			if (go.activeInHierarchy) ActivationChanged(go, false);
			go.transform.parent = null;
			Kill(go);
		}

		/// <summary>
		/// No OnDestroy message is sent to the destroyed scripts, unlike Unity.
		/// </summary>
		static void Kill(GameObject go)
		{
			foreach (Transform child in go.transform) Kill(child.gameObject);
			go.destroyed = true;
			Objects.Remove(go);
			foreach (Component c in go.components) { c.destroyed = true; components.Remove(c); invocations.RemoveAll(i => i.owner == c); }
		}

		// Clones an object tree with its components' field values; references into the tree point at
		// the clone's own objects, as Unity does.
		internal static GameObject Instantiate(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			asleep++;
			GameObject clone;
			try {
				clone = CloneTree(original, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			} finally { asleep--; }
			clone.name = original.name + "(Clone)";
			clone.transform.localPosition = original.transform.position;
			clone.transform.localRotation = original.transform.rotation;
			if (clone.activeInHierarchy) ActivationChanged(clone, true);
			return clone;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(original.name) { tag = original.tag };
			if (!original.activeSelf) clone.SetActive(false);
			map[original] = clone;
			map[original.transform] = clone.transform;
			if (parent != null) clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localRotation = original.transform.localRotation;
			clone.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
				if (!(c is Transform)) map[c] = clone.AddComponent(c.GetType());
			foreach (Transform child in original.transform) CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		/// <summary>
		/// Copies every instance field, private and non-serialized ones included, while other
		/// objects such as lists stay shared by reference; Unity copies only serialized fields, so
		/// a clone here can keep state that Unity would reset.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object value = f.GetValue(from);
					Object o = value as Object;
					Object mapped;
					if (o != null && map.TryGetValue(o, out mapped)) value = mapped;
					else if (value is Array) {
						Array copy = (Array)((Array)value).Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object && map.TryGetValue((Object)copy.GetValue(i), out mapped)) copy.SetValue(mapped, i);
						value = copy;
					}
					f.SetValue(to, value);
				}
			Behaviour b = to as Behaviour;
			if (b != null) { b.awoken = false; b.started = false; }
		}
	}
}
