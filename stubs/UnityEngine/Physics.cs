// Stand-in for the Unity engine (it can't run here): rigidbodies, colliders and collisions.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;
        public RigidbodyConstraints constraints;
        Vector3 force;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>
        /// The force acts in the next physics step.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            this.force += force;
        }

        /// <summary>
        /// One physics step: force and drag change the velocity, the velocity moves the body.
        /// </summary>
        internal void Step(float deltaTime)
        {
            velocity += force * (deltaTime / mass);
            velocity *= Math.Max(0, 1 - drag * deltaTime);
            force = new Vector3(0, 0, 0);
            Vector3 step = velocity * deltaTime;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
            {
                step.y = 0;
            }
            position += step;
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionY = 1,
        FreezeRotation = 2
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    /// <summary>
    /// A contact with another object, as the engine hands it to OnCollisionEnter.
    /// </summary>
    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }
}
