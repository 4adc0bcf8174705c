// Stand-in for Unity's Transform, reduced to 2D: a local position, scale and rotation about the Z
// axis, composed through the parent chain. Not Unity: the members the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>Rotation about Z in degrees.</summary>
        internal float localAngle;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            float worldAngle = angle;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) { position = world; angle = worldAngle; }
        }

        float angle
        {
            get => localAngle + (parent == null ? 0 : parent.angle);
            set => localAngle = value - (parent == null ? 0 : parent.angle);
        }

        internal Quaternion rotation { get => new Quaternion(angle); set => angle = value.angle; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        internal Vector3 lossyScale => parent == null ? localScale
            : new Vector3(localScale.x * parent.lossyScale.x, localScale.y * parent.lossyScale.y, localScale.z * parent.lossyScale.z);

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 scaled = new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
            Vector3 local = localPosition + Rotate(scaled, localAngle);
            return parent == null ? local : parent.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Rotate((parent == null ? point : parent.InverseTransformPoint(point)) - localPosition, -localAngle);
            return new Vector3(Divide(local.x, localScale.x), Divide(local.y, localScale.y), Divide(local.z, localScale.z));
        }

        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad, cos = Mathf.Cos(r), sin = Mathf.Sin(r);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }

        /// <summary>The local Y axis in world space; setting it turns the object about Z.</summary>
        public Vector3 up
        {
            get => Rotate(new Vector3(0, 1, 0), angle);
            set => angle = Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg;
        }

        public void Rotate(Vector3 eulers) => localAngle += eulers.z;

        /// <summary>Moves by the translation, in world axes or in the object's own rotated axes (scale not applied).</summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
            => position += relativeTo == Space.World ? translation : Rotate(translation, angle);
    }
}
