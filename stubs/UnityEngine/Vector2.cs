// Stand-in for the Unity engine, which cannot be had here: a 2D vector.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        public float magnitude
        {
            get { return Mathf.Sqrt(this.x * this.x + this.y * this.y); }
        }

        public Vector2 normalized
        {
            get
            {
                float m = this.magnitude;
                return m > 1E-05f ? this / m : zero;
            }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        /// <summary>
        /// Compares exactly, while Unity's == counts two vectors as equal when their difference has
        /// a squared length under about 1e-10.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }

        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        public override bool Equals(object other) { return other is Vector2 v && this == v; }

        public override int GetHashCode() { return this.x.GetHashCode() ^ this.y.GetHashCode() << 2; }

        public override string ToString() { return "(" + this.x.ToString("0.00") + ", " + this.y.ToString("0.00") + ")"; }
    }
}
