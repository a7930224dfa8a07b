// Stand-in for Unity (UnityEngine): physics kept plain. Rigidbody (moves by velocity, no gravity
// or forces), Collider/SphereCollider, Collision, RaycastHit and Physics (swept sphere contacts
// that send OnCollisionEnter, IgnoreCollision, Raycast against spheres).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// The sphere's centre is always its transform's position here; Unity's SphereCollider also
    /// adds a center offset, which this class lacks.
    /// </summary>
    public class SphereCollider : Collider
    {
        // World units; there is no scale.
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        Vector3 bodyVelocity;
        public bool isKinematic;

        public Vector3 velocity { get { return bodyVelocity; } set { bodyVelocity = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
    }

    public class Collision
    {
        readonly Collider other;

        internal Collision(Collider other) { this.other = other; }

        public Collider collider { get { return other; } }
        public GameObject gameObject { get { return other.gameObject; } }
        public Transform transform { get { return other.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore) Host.ignored.Add(Key(collider1, collider2));
            else Host.ignored.Remove(Key(collider1, collider2));
        }

        // Nearest enabled sphere on an active object (not on "Ignore Raycast"); spheres holding the
        // origin are skipped.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (SphereCollider s in LiveSpheres())
            {
                if (s.gameObject.layer == 2) continue;
                Vector3 oc = ray.origin - s.transform.position;
                float c = oc.sqrMagnitude - s.radius * s.radius;
                if (c <= 0f) continue;
                float b = Vector3.Dot(oc, ray.direction);
                float disc = b * b - c;
                if (disc < 0f) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0f || (found && t >= hitInfo.distance)) continue;
                hitInfo.point = ray.origin + ray.direction * t;
                hitInfo.distance = t;
                hitInfo.collider = s;
                found = true;
            }
            return found;
        }

        static long Key(Object a, Object b)
        {
            return ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
        }

        static List<SphereCollider> LiveSpheres()
        {
            List<SphereCollider> spheres = new List<SphereCollider>();
            foreach (Component c in Host.components)
            {
                SphereCollider s = c as SphereCollider;
                if ((object)s != null && s.enabled && s.gameObject.activeInHierarchy) spheres.Add(s);
            }
            return spheres;
        }

        // One fixed step: moving bodies move, then each of their spheres is swept from its old to
        // its new centre; a pair that was not touching in the previous step gets OnCollisionEnter
        // on both sides.
        internal static void Step(float dt)
        {
            HashSet<long> now = new HashSet<long>();
            List<Collider> enters = new List<Collider>();
            List<SphereCollider> spheres = LiveSpheres();
            foreach (Component c in Host.components.ToArray())
            {
                Rigidbody body = c as Rigidbody;
                if ((object)body == null || body.isKinematic || !body.gameObject.activeInHierarchy) continue;
                if (body.velocity.sqrMagnitude == 0f) continue;
                Vector3 move = body.velocity * dt;
                body.transform.position += move;
                foreach (SphereCollider a in body.GetComponentsInChildren<SphereCollider>())
                {
                    if (!a.enabled) continue;
                    Vector3 end = a.transform.position;
                    Vector3 start = end - move;
                    foreach (SphereCollider b in spheres)
                    {
                        long key = Key(a, b);
                        if (Within(b.transform, body.transform) || Host.ignored.Contains(key)) continue;
                        if (SegmentDistance(start, end, b.transform.position) > a.radius + b.radius) continue;
                        if (now.Add(key) && !Host.touching.Contains(key))
                        {
                            enters.Add(a);
                            enters.Add(b);
                        }
                    }
                }
            }
            // Pairs dropped from the touching set get no OnCollisionExit, and pairs still touching
            // get no OnCollisionStay, both of which Unity sends.
            Host.touching = now;
            for (int i = 0; i < enters.Count; i += 2)
            {
                Hit(enters[i], enters[i + 1]);
                Hit(enters[i + 1], enters[i]);
            }
        }

        static bool Within(Transform t, Transform root)
        {
            for (; (object)t != null; t = t.p) if (ReferenceEquals(t, root)) return true;
            return false;
        }

        static float SegmentDistance(Vector3 start, Vector3 end, Vector3 point)
        {
            Vector3 d = end - start;
            float dd = d.sqrMagnitude;
            float t = dd > 0f ? Mathf.Clamp01(Vector3.Dot(point - start, d) / dd) : 0f;
            return Vector3.Distance(start + d * t, point);
        }

        // To the behaviours on the collider's object and, as Unity does for compound bodies, on its
        // Rigidbody's object when that is another one. Disabled behaviours get it too (as in Unity).
        static void Hit(Collider self, Collider other)
        {
            if (self.destroyed) return;
            Collision collision = new Collision(other);
            Deliver(self.gameObject, collision);
            for (Transform t = self.transform; (object)t != null; t = t.p)
            {
                if ((object)t.gameObject.GetComponent<Rigidbody>() == null) continue;
                if (!ReferenceEquals(t.gameObject, self.gameObject)) Deliver(t.gameObject, collision);
                break;
            }
        }

        static void Deliver(GameObject g, Collision collision)
        {
            foreach (Component k in g.components.ToArray())
            {
                if (k.awoken && !k.destroyed) Host.Send(k, "OnCollisionEnter", collision);
            }
        }
    }
}
