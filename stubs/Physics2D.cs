// Stand-in for the Unity engine's 2D physics: plain gravity, impulse and force, axis-aligned boxes,
// trigger and collision messages, and push-out from solids. Not Unity's physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;

		/// <summary>Mass is 1: an impulse adds to the velocity, a force adds over one frame.</summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
			velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
	}

	/// <summary>An axis-aligned box of size around the object's position plus offset.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		public bool isTrigger;

		internal Vector2 Min => (Vector2)transform.position + offset - size * 0.5f;
		internal Vector2 Max => (Vector2)transform.position + offset + size * 0.5f;
	}

	public class BoxCollider2D : Collider2D { }
	public class EdgeCollider2D : Collider2D { }

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public static class Physics2D
	{
		const float Touch = 0.01f;
		static readonly Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		internal static void Simulate()
		{
			float dt = Time.deltaTime;
			var bodies = Engine.Objects.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
			var before = bodies.ToDictionary(b => b, b => b.transform.position.y);
			foreach (Rigidbody2D b in bodies)
			{
				b.velocity += gravity * b.gravityScale * dt;
				b.transform.position += (Vector3)(b.velocity * dt);
			}
			var colliders = Engine.Objects.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], c = colliders[j];
					if (a.gameObject == c.gameObject || !Touching(a, c))
						continue;
					if (!a.isTrigger && !c.isTrigger)
					{
						Rigidbody2D ba = a.GetComponent<Rigidbody2D>(), bc = c.GetComponent<Rigidbody2D>();
						if (ba != null)
							PushOut(ba, a, c, before[ba]);
						else if (bc != null)
							PushOut(bc, c, a, before[bc]);
					}
					now.Add((a, c));
					if (contacts.Contains((a, c)))
						continue;
					if (a.isTrigger || c.isTrigger)
					{
						Send(a.gameObject, "OnTriggerEnter2D", c);
						Send(c.gameObject, "OnTriggerEnter2D", a);
					}
					else
					{
						Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = c.gameObject });
						Send(c.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			foreach (var (a, c) in contacts)
				if (!now.Contains((a, c)) && (a.isTrigger || c.isTrigger) && !a.gameObject.destroyed && !c.gameObject.destroyed)
				{
					Send(a.gameObject, "OnTriggerExit2D", c);
					Send(c.gameObject, "OnTriggerExit2D", a);
				}
			contacts = now;
		}

		static bool Touching(Collider2D a, Collider2D c) =>
			a.Min.x < c.Max.x + Touch && c.Min.x < a.Max.x + Touch && a.Min.y < c.Max.y + Touch && c.Min.y < a.Max.y + Touch;

		/// <summary>Onto the solid's top when the feet were at or above it before this frame, else along the shorter axis.</summary>
		static void PushOut(Rigidbody2D body, Collider2D mine, Collider2D solid, float yBefore)
		{
			float feetBefore = mine.Min.y - (body.transform.position.y - yBefore);
			float up = solid.Max.y - mine.Min.y, down = mine.Max.y - solid.Min.y;
			float right = solid.Max.x - mine.Min.x, left = mine.Max.x - solid.Min.x;
			if (up <= 0 || down <= 0 || right <= 0 || left <= 0)
				return;
			Vector2 v = body.velocity;
			Vector2 move;
			if (feetBefore >= solid.Max.y - Touch || System.Math.Min(up, down) <= System.Math.Min(left, right))
			{
				bool onTop = feetBefore >= solid.Max.y - Touch || up < down;
				move = new Vector2(0, onTop ? up : -down);
				v.y = onTop ? System.Math.Max(v.y, 0) : System.Math.Min(v.y, 0);
			}
			else
			{
				move = new Vector2(right < left ? right : -left, 0);
				v.x = right < left ? System.Math.Max(v.x, 0) : System.Math.Min(v.x, 0);
			}
			body.transform.position += (Vector3)move;
			body.velocity = v;
		}

		static void Send(GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour s in go.GetComponents<MonoBehaviour>())
				s.Send(message, arg);
		}
	}
}
