// A stand-in for the Unity engine: the built-in components that the scripts use, and what physics hands them.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect { width = 1f, height = 1f };
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Engine.Played.Add(gameObject.name);
    }

    public class SpriteRenderer : Behaviour { }

    public class Animator : Behaviour { }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        internal Vector2 velocity;

        /// <summary>The force acts over one step of the frame loop.</summary>
        public void AddForce(Vector2 force)
        {
            velocity.x += force.x / mass / 60f;
            velocity.y += force.y / mass / 60f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal Vector2 Center => new Vector2(transform.position.x + offset.x, transform.position.y + offset.y);

        /// <summary>Boxes that overlap or touch.</summary>
        internal bool Touches(BoxCollider2D other) =>
            System.Math.Abs(Center.x - other.Center.x) <= (size.x + other.size.x) / 2f + 0.001f &&
            System.Math.Abs(Center.y - other.Center.y) <= (size.y + other.size.y) / 2f + 0.001f;
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject) => this.gameObject = gameObject;

        public GameObject gameObject { get; }
    }

    public class WaitForSeconds
    {
        internal float Seconds;

        public WaitForSeconds(float seconds) => Seconds = seconds;
    }
}
