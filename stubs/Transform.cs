// Stand-in for Unity's Transform and math types, kept plain: rotations are Euler angles in degrees
// within [0, 360), applied z, then x, then y as Unity does; positions are world positions, so a child
// does not follow its parent, and local and world rotation are one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position;
        Vector3 euler;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 eulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
        public Quaternion rotation { get => new Quaternion { eulerAngles = euler }; set => eulerAngles = value.eulerAngles; }
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 forward => TransformDirection(Vector3.forward);

        public Transform GetChild(int index) => children[index];

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = euler + new Vector3(xAngle, yAngle, zAngle);
        }

        public void LookAt(Transform target)
        {
            Vector3 to = target.position - position;
            eulerAngles = new Vector3(-Degrees(Math.Atan2(to.y, Math.Sqrt(to.x * to.x + to.z * to.z))), Degrees(Math.Atan2(to.x, to.z)), 0);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            double x = euler.x * Math.PI / 180, y = euler.y * Math.PI / 180, z = euler.z * Math.PI / 180;
            Vector3 rolled = new Vector3((float)(direction.x * Math.Cos(z) - direction.y * Math.Sin(z)),
                (float)(direction.x * Math.Sin(z) + direction.y * Math.Cos(z)), direction.z);
            Vector3 pitched = new Vector3(rolled.x, (float)(rolled.y * Math.Cos(x) - rolled.z * Math.Sin(x)),
                (float)(rolled.y * Math.Sin(x) + rolled.z * Math.Cos(x)));
            return new Vector3((float)(pitched.x * Math.Cos(y) + pitched.z * Math.Sin(y)), pitched.y,
                (float)(pitched.z * Math.Cos(y) - pitched.x * Math.Sin(y)));
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }

        static float Degrees(double radians) => (float)(radians * 180 / Math.PI);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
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

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt(Dot(a - b, a - b));

        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    /// <summary>Only handed to Debug.DrawRay, which draws nothing.</summary>
    public struct Color
    {
        public static Color green => new Color();
    }
}
