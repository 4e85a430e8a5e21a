// Stand-in for the Unity engine: vectors, colours and a plain 2D physics step (mass 1), not Unity itself.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        /// <summary>
        /// Unity prints colours as RGBA(...) with four values, while this stub prints three under
        /// color(...).
        /// </summary>
        public override string ToString() => $"color({r:F2}, {g:F2}, {b:F2})";
    }

    public enum ForceMode2D { Force, Impulse }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        Vector2 force;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force;
            else this.force += force;
        }

        /// <summary>
        /// One physics step: force and gravity into velocity, velocity into position.
        /// </summary>
        internal void Step()
        {
            // Bodies move with no collision detection here, unlike in Unity, so contacts arise
            // only through Engine.Collide.
            velocity += (force + Physics2D.gravity) * Time.deltaTime;
            force = Vector2.zero;
            transform.position = (Vector2)transform.position + velocity * Time.deltaTime;
        }
    }
}
