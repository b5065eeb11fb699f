// Stand-in for Unity: plain physics, no real simulation. Boxes aligned with the axes are the one shape;
// bodies fall with gravity and move by their velocity, and stop where they meet a collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        // a force over one fixed step of 0.02 s, on a mass of 1
        public void AddForce(Vector3 force) => velocity = velocity + force * 0.02f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Colliders() => Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled).ToList();

        // the body a collider moves with: a Rigidbody on its object or the nearest parent
        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                if (rb != null) return rb;
            }
            return null;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2
                && Math.Abs(d.z) < (a.size.z + b.size.z) / 2;
        }

        // new contacts are reported first, then the bodies move. Nothing pushes a body out of another, so a contact
        // is kept while either collider is switched off, and is not reported again when it is back on.
        internal static void Step(float seconds)
        {
            List<BoxCollider> colliders = Colliders();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>(touching.Where(p =>
                p.Item1 != null && p.Item2 != null && !(colliders.Contains(p.Item1) && colliders.Contains(p.Item2))));
            List<(BoxCollider, BoxCollider)> entered = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    (BoxCollider, BoxCollider) pair = (colliders[i], colliders[j]);
                    if (!Overlap(pair.Item1, pair.Item2)) continue;
                    now.Add(pair);
                    Rigidbody a = Body(pair.Item1), b = Body(pair.Item2);
                    bool moving = (a != null && !a.isKinematic) || (b != null && !b.isKinematic);
                    if (!touching.Contains(pair) && moving && a != b) entered.Add(pair);
                }
            touching = now;
            foreach ((BoxCollider a, BoxCollider b) in entered)
            {
                Enter(a, b);
                Enter(b, a);
            }

            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic))
            {
                rb.velocity = rb.velocity + gravity * seconds;
                Vector3 step = rb.velocity * seconds;
                // the one push back: a body stops where it meets a collider on its way, and the contact is reported
                float at = 1;
                (BoxCollider, BoxCollider) met = (null, null);
                foreach (BoxCollider a in colliders.Where(c => Body(c) == rb))
                    foreach (BoxCollider b in colliders.Where(c => Body(c) != rb && !Overlap(a, c)
                        && !touching.Contains((a, c)) && !touching.Contains((c, a))))
                    {
                        Vector3 reach = (a.size + b.size) * 0.5f;
                        Ray path = new Ray(a.transform.position - b.transform.position, step);
                        if (Enters(path, reach * -1, reach, out float t) && t > 0 && t < at)
                        {
                            at = t;
                            met = (a, b);
                        }
                    }
                rb.transform.position = rb.transform.position + step * at;
                if (met.Item1 == null) continue;
                rb.velocity = Vector3.zero;
                touching.Add(met);
                touching.Add((met.Item2, met.Item1));
                Enter(met.Item1, met.Item2);
                Enter(met.Item2, met.Item1);
            }
        }

        // OnCollisionEnter on the collider's object; the other is the body that it met
        static void Enter(Collider self, Collider other)
        {
            Rigidbody body = Body(other);
            Collision collision = new Collision { gameObject = body != null ? body.gameObject : other.gameObject };
            // Only enabled scripts get the message here; Unity sends collision events to disabled
            // MonoBehaviours as well.
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (b.enabled) Engine.Send(b, "OnCollisionEnter", collision);
        }

        // the nearest enabled collider of an active object that the ray enters
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (BoxCollider c in Colliders())
            {
                Vector3 min = c.transform.position - c.size * 0.5f, max = c.transform.position + c.size * 0.5f;
                // A ray that starts inside a box hits it at distance 0 here; Unity's Raycast skips
                // colliders that hold the ray's origin.
                if (Enters(ray, min, max, out float t) && t < nearest)
                {
                    nearest = t;
                    hitInfo.point = ray.origin + ray.direction * t;
                }
            }
            return nearest < float.MaxValue;
        }

        static bool Enters(Ray ray, Vector3 min, Vector3 max, out float near)
        {
            near = 0;
            float far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Math.Abs(d) < 1e-6f)
                {
                    if (o < min[i] || o > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far;
        }
    }
}
