// Stand-in for the Unity engine: the components that the scripts use, and the plain 2D physics' types.
using System.Collections.Generic;

namespace UnityEngine {
	public class SpriteRenderer : Component {
		public bool flipX { get; set; }
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools;

		public void SetBool(string name, bool value) { (bools = bools ?? new Dictionary<string, bool>())[name] = value; }
		public bool GetBool(string name) { return bools != null && bools.TryGetValue(name, out var value) && value; }
	}

	public class AudioListener : Behaviour {
	}

	public enum ForceMode2D { Force, Impulse }

	/// <summary>
	/// AddForce ignores its mode here: ForceMode2D.Force also adds the whole force to the velocity,
	/// where Unity scales a Force by the time step over the mass.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1;

		// Mass 1: an impulse adds the force to the velocity.
		public void AddForce(Vector2 force, ForceMode2D mode) { velocity = new Vector2(velocity.x + force.x, velocity.y + force.y); }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
		internal virtual Vector2 Size { get { return new Vector2(0, 0); } }
	}

	// A box centred on its object's position.
	public class BoxCollider2D : Collider2D {
		public Vector2 size { get; set; } = new Vector2(1, 1);
		internal override Vector2 Size { get { return size; } }
	}

	public class Collision2D {
		public Collider2D collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }

		internal Collision2D(Collider2D other) { collider = other; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text { get; set; }
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public static EventSystem current { get; private set; }
		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

		void OnEnable() { current = this; }
	}
}
