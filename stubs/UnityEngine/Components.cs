// Stand-in for the Unity engine's components that the scripts call, plain: a Collider is a sphere
// around its object, a Rigidbody's velocity moves it each fixed step, and nothing is rendered or played.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 1f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider that the ray enters; a collider around the
        /// origin is not hit, as in Unity.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (GameObject o in Host.objects)
            {
                Collider c = o.GetComponent<Collider>();
                if (c == null || !o.activeInHierarchy) continue;
                Vector3 center = o.transform.position, toOrigin = origin - center;
                float b = Vector3.Dot(toOrigin, dir), outside = toOrigin.sqrMagnitude - c.radius * c.radius;
                if (outside <= 0 || b * b - outside < 0) continue;
                float distance = -b - MathF.Sqrt(b * b - outside);
                if (distance < 0 || distance >= best) continue;
                best = distance;
                hitInfo.point = origin + dir * distance;
                hitInfo.normal = (hitInfo.point - center).normalized;
                hitInfo.collider = c;
            }
            return hitInfo.collider != null;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        /// <summary>A force over one fixed step, as ForceMode.Force.</summary>
        public void AddForce(Vector3 force) => velocity += force * (Host.frameTime / mass);
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set.</summary>
        public string trigger;

        public void SetTrigger(string name) => trigger = name;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }
}
