// Stand-in for UnityEngine 2D physics: colliders, Rigidbody2D (moves by velocity) and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		internal Vector2 Center => transform.position;
		internal virtual Vector2 Extents => Vector2.zero;
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 Extents { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2; } }
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		internal override Vector2 Extents => new Vector2(WorldRadius, WorldRadius);
	}

	public class Rigidbody2D : Component
	{
		/// <summary>
		/// Velocity alone moves the body in this stub, with no gravity, unlike Unity's Rigidbody2D,
		/// which gravity pulls down by default.
		/// </summary>
		public Vector2 velocity;
	}

	public class Collision2D
	{
		public Collider2D collider { get; }
		public GameObject gameObject => collider.gameObject;
	}

	public static class Physics2D
	{
		internal static readonly Dictionary<(int, int), (Collider2D a, Collider2D b)> contacts = new Dictionary<(int, int), (Collider2D, Collider2D)>();
		internal static (int, int) Key(Collider2D a, Collider2D b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

		static bool Alive(Collider2D c) => c && c.enabled && c.gameObject.activeInHierarchy;
		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D ca && b is CircleCollider2D cb)
			{
				float r = ca.WorldRadius + cb.WorldRadius;
				return (ca.Center - cb.Center).sqrMagnitude < r * r;
			}
			if (a is CircleCollider2D) (a, b) = (b, a);
			Vector2 ac = a.Center, ae = a.Extents, bc = b.Center;
			if (b is CircleCollider2D c)
			{
				float r = c.WorldRadius;
				Vector2 p = new Vector2(Mathf.Clamp(bc.x, ac.x - ae.x, ac.x + ae.x), Mathf.Clamp(bc.y, ac.y - ae.y, ac.y + ae.y));
				return (p - bc).sqrMagnitude < r * r;
			}
			Vector2 be = b.Extents;
			return Math.Abs(ac.x - bc.x) < ae.x + be.x && Math.Abs(ac.y - bc.y) < ae.y + be.y;
		}
		static void Send(Collider2D to, Collider2D other, string message)
		{
			if (!to || !to.gameObject.activeInHierarchy || !other) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Engine.Call(mb, message, other);
		}

		internal static void Simulate(float dt)
		{
			var cols = new List<Collider2D>();
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components)
				{
					if (c is Rigidbody2D rb && rb.velocity != Vector2.zero) g.transform.position += (Vector3)(rb.velocity * dt);
					if (c is Collider2D col && col.enabled) cols.Add(col);
				}
			}
			var now = new Dictionary<(int, int), (Collider2D, Collider2D)>();
			var enter = new List<(Collider2D, Collider2D)>();
			var stay = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					// Any two overlapping colliders get trigger messages here, with no isTrigger
					// check and no Rigidbody2D needed, unlike Unity, which needs a trigger and a
					// Rigidbody2D in the pair.
					if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform) || !Overlap(a, b)) continue;
					var k = Key(a, b);
					now[k] = (a, b);
					(contacts.ContainsKey(k) ? stay : enter).Add((a, b));
				}
			var exit = new List<(Collider2D, Collider2D)>();
			foreach (var kv in contacts) if (!now.ContainsKey(kv.Key) && Alive(kv.Value.a) && Alive(kv.Value.b)) exit.Add(kv.Value);
			contacts.Clear();
			foreach (var kv in now) contacts[kv.Key] = kv.Value;
			foreach (var (a, b) in enter) { Send(a, b, "OnTriggerEnter2D"); Send(b, a, "OnTriggerEnter2D"); }
			foreach (var (a, b) in stay) { Send(a, b, "OnTriggerStay2D"); Send(b, a, "OnTriggerStay2D"); }
			foreach (var (a, b) in exit) { Send(a, b, "OnTriggerExit2D"); Send(b, a, "OnTriggerExit2D"); }
		}
	}
}
