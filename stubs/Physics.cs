// Stand-in for the Unity engine's 2D physics, without simulation: colliders answer point tests,
// contacts are declared through Engine.Touch and Engine.Part, and bodies only keep a velocity.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public bool OverlapPoint(Vector2 point) => Contains(point - (Vector2)transform.position);
        public bool IsTouching(Collider2D other) => other && Engine.Touching(gameObject, other.gameObject);
        protected virtual bool Contains(Vector2 offset) => false;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        protected override bool Contains(Vector2 offset) => offset.x * offset.x + offset.y * offset.y <= radius * radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        protected override bool Contains(Vector2 offset) => Math.Abs(offset.x) <= size.x / 2 && Math.Abs(offset.y) <= size.y / 2;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        // A force acts for one physics step of 0.02 s; an impulse at once.
        public void AddForce(Vector2 force, ForceMode2D mode) =>
            velocity += force * (mode == ForceMode2D.Force ? Engine.frameLength : 1f) / mass;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;

        internal Collision2D(GameObject other) { gameObject = other; }
    }
}
