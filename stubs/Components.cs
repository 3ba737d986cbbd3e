// Stand-in for Unity's built-in components and physics queries, kept plain: no rendering, sound or
// simulation; colliders are boxes that do not turn, and Physics.Raycast looks for them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled box on an active object that the ray meets within maxDistance; a box
        /// that holds the origin is not met.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            direction = direction * (1 / (float)Math.Sqrt(Vector3.Dot(direction, direction)));
            float nearest = maxDistance;
            foreach (GameObject gameObject in Engine.objects.Where(o => o.activeInHierarchy))
            {
                foreach (BoxCollider box in gameObject.components.OfType<BoxCollider>().Where(b => b.enabled))
                {
                    Vector3 low = box.transform.position + box.center - box.size * 0.5f;
                    Vector3 high = low + box.size;
                    float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                    if (Slab(origin.x, direction.x, low.x, high.x, ref enter, ref exit)
                        && Slab(origin.y, direction.y, low.y, high.y, ref enter, ref exit)
                        && Slab(origin.z, direction.z, low.z, high.z, ref enter, ref exit)
                        && enter >= 0 && enter <= exit && enter <= nearest)
                    {
                        nearest = enter;
                        hitInfo.collider = box;
                    }
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float origin, float direction, float low, float high, ref float enter, ref float exit)
        {
            if (direction == 0)
            {
                return origin >= low && origin <= high;
            }
            float near = (low - origin) / direction, far = (high - origin) / direction;
            enter = Math.Max(enter, Math.Min(near, far));
            exit = Math.Min(exit, Math.Max(near, far));
            return true;
        }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Canvas : Behaviour
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing; counts the one-shots started since the last Stop, which ends them all.</summary>
    public class AudioSource : Behaviour
    {
        public int voices { get; private set; }
        public bool isPlaying => voices > 0;

        public void PlayOneShot(AudioClip clip) => voices++;
        public void Stop() => voices = 0;
    }
}
