// Plain stand-in for the Unity engine (no renderer, no sound device): box colliders seen along the
// camera's view (x/y), raycasts, rigidbodies moved by their velocity, and OnCollisionEnter.

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual Vector3 Size => Vector3.one;
		internal bool Live => !destroyed && enabled && !(go is null) && go.InScene && go.activeInHierarchy;
		// The box: the transform's position, the size times localScale.
		internal bool Covers(float x, float y, Vector3 margin)
		{
			Vector3 p = transform.position, s = transform.localScale;
			return Math.Abs(x - p.x) <= Math.Abs(Size.x * s.x) / 2 + margin.x && Math.Abs(y - p.y) <= Math.Abs(Size.y * s.y) / 2 + margin.y;
		}
		internal Vector3 Half { get { Vector3 s = transform.localScale; return new Vector3(Math.Abs(Size.x * s.x) / 2, Math.Abs(Size.y * s.y) / 2, 0); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Size => size;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		internal static readonly HashSet<long> contacts = new HashSet<long>();

		static IEnumerable<Collider> Colliders() => Engine.Objects.ToArray().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

		/// <summary>The nearest (lowest z) live collider whose box contains the ray's x/y.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			Collider best = null;
			foreach (Collider c in Colliders())
				if (c.Covers(ray.origin.x, ray.origin.y, Vector3.zero) && (best is null || c.transform.position.z < best.transform.position.z)) best = c;
			if (best is null) return false;
			hitInfo = new RaycastHit { collider = best };
			return true;
		}

		/// <summary>Moves bodies by their velocity; a moving body's collider that starts to overlap another
		/// sends OnCollisionEnter to the behaviours of both objects.</summary>
		internal static void Step(float dt)
		{
			List<Collider> all = Colliders().ToList();
			HashSet<long> now = new HashSet<long>();
			List<(Collider, Collider)> enter = new List<(Collider, Collider)>();
			foreach (GameObject g in Engine.Objects.ToArray())
			{
				Rigidbody rb = g.GetComponent<Rigidbody>();
				if (rb is null || !g.InScene || !g.activeInHierarchy || rb.velocity == Vector3.zero) continue;
				g.transform.position += rb.velocity * dt;
				Collider a = g.GetComponent<Collider>();
				if (a is null || !a.Live) continue;
				Vector3 p = g.transform.position;
				foreach (Collider b in all)
				{
					if (ReferenceEquals(b.gameObject, g) || !b.Covers(p.x, p.y, a.Half)) continue;
					long key = Math.Min(a.id, b.id) * (long)int.MaxValue + Math.Max(a.id, b.id);
					if (now.Add(key) && !contacts.Contains(key)) enter.Add((a, b));
				}
			}
			contacts.Clear();
			contacts.UnionWith(now);
			foreach ((Collider a, Collider b) in enter)
			{
				Send(a.gameObject, new Collision { gameObject = b.gameObject });
				Send(b.gameObject, new Collision { gameObject = a.gameObject });
			}
		}

		static void Send(GameObject g, Collision c)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				if (b.awoken && !b.destroyed) Engine.Call(b, "OnCollisionEnter", c, typeof(Collision));
		}
	}
}
