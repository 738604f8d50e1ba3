// Stand-in for UnityEngine.Rigidbody: a plain point mass that Physics.Step moves.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;
        public float drag;
        public RigidbodyConstraints constraints;
        Vector3 acceleration;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>
        /// Sets the position at once, whereas Unity applies a MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 target) => position = target;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: acceleration += force / mass; break;
                case ForceMode.Acceleration: acceleration += force; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        internal void Integrate(float dt)
        {
            if (isKinematic) { acceleration = Vector3.zero; return; }
            if (useGravity) velocity += Physics.gravity * dt;
            velocity = (velocity + acceleration * dt) * Mathf.Clamp01(1f - drag * dt);
            acceleration = Vector3.zero;
            // Frozen axes only zero the velocity here, so the push out of an overlap in
            // Physics.Step still moves the body along them.
            velocity = Freeze(velocity, (int)constraints);
            angularVelocity = Freeze(angularVelocity, (int)constraints >> 3);
            transform.position += velocity * dt;
            float turn = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (turn > 0f) transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
        }

        static Vector3 Freeze(Vector3 v, int bits) =>
            new Vector3((bits & 2) != 0 ? 0f : v.x, (bits & 4) != 0 ? 0f : v.y, (bits & 8) != 0 ? 0f : v.z);
    }
}
