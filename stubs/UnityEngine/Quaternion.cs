// Stand-in for the Unity engine: rotations.
using System;

namespace UnityEngine
{
    /// <summary>
    /// LookRotation ignores its upwards argument and always builds the rotation from yaw and pitch
    /// with zero roll, whereas Unity turns the result about forward so that its up leans toward
    /// upwards.
    /// </summary>
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>Rotation by z, then x, then y degrees, as Unity applies Euler angles.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            double half = angle * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            if (f == Vector3.zero)
                return identity;
            float yaw = (float)(Math.Atan2(f.x, f.z) * 180.0 / Math.PI);
            float pitch = (float)(-Math.Asin(Mathf.Clamp(f.y, -1f, 1f)) * 180.0 / Math.PI);
            return Euler(pitch, yaw, 0f);
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f)
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward;
                Vector3 u = this * Vector3.up;
                double pitch = -Math.Asin(Mathf.Clamp(f.y, -1f, 1f));
                double yaw = Math.Atan2(f.x, f.z);
                Vector3 upNoRoll = Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0) * Vector3.up;
                Vector3 rightNoRoll = Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0) * Vector3.right;
                double roll = Math.Atan2(-Vector3.Dot(u, rightNoRoll), Vector3.Dot(u, upNoRoll));
                return new Vector3(Wrap(pitch), Wrap(yaw), Wrap(roll));
            }
        }

        static float Wrap(double radians)
        {
            double deg = radians * 180.0 / Math.PI;
            deg %= 360.0;
            return (float)(deg < 0 ? deg + 360.0 : deg);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }
}
