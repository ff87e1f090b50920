// Stand-in for the Unity engine's physics (UnityEngine): box colliders without rotation, rigidbodies, raycasts, collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Position plus offset only; rotation and scale are ignored, though Unity's bounds include
        /// them.
        /// </summary>
        public Bounds bounds => new Bounds { center = transform.position + center, extents = size * 0.5f };

        internal bool moving => GetComponent<Rigidbody>() is Rigidbody body && !body.isKinematic;
    }

    public class BoxCollider : Collider
    {
    }

    public struct Bounds
    {
        public Vector3 center, extents;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;

        /// <summary>
        /// Treats the body as mass 1; Unity divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Checks only the x and y slabs and ignores z, where Unity tests the full 3D shape.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Engine.Live<Collider>().Any(c =>
            {
                float near = 0, far = maxDistance;
                var b = c.bounds;
                Slab(origin.x, direction.x, b.center.x, b.extents.x, ref near, ref far);
                Slab(origin.y, direction.y, b.center.y, b.extents.y, ref near, ref far);
                return (layerMask & 1 << c.gameObject.layer) != 0 && near <= far;
            });
        }

        static void Slab(float origin, float direction, float center, float extent, ref float near, ref float far)
        {
            if (direction == 0)
            {
                far = Math.Abs(origin - center) > extent ? -1 : far;
                return;
            }
            float t1 = (center - extent - origin) / direction, t2 = (center + extent - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
        }

        static Vector3 Overlap(Collider a, Collider b)
        {
            Bounds p = a.bounds, q = b.bounds;
            return new Vector3(p.extents.x + q.extents.x - Math.Abs(p.center.x - q.center.x), p.extents.y + q.extents.y - Math.Abs(p.center.y - q.center.y), 0);
        }

        /// <summary>
        /// Replaces Unity's solver with one step per frame: gravity, movement, then pushing each
        /// body out of non-moving solid colliders along the smaller overlap axis and zeroing
        /// velocity on that axis. A box sunk 0.1 into a floor while overlapping it 2 wide rises
        /// 0.1.
        /// </summary>
        internal static void Step()
        {
            var colliders = Engine.Live<Collider>().ToList();
            foreach (var body in Engine.Live<Rigidbody>().Where(b => !b.isKinematic))
            {
                if (body.useGravity)
                {
                    body.velocity += gravity * Time.deltaTime;
                }
                body.transform.position += body.velocity * Time.deltaTime;
                var own = body.GetComponent<Collider>();
                foreach (var solid in colliders.Where(c => !c.isTrigger && !c.moving && !own.isTrigger))
                {
                    var overlap = Overlap(own, solid);
                    if (overlap.x <= 0 || overlap.y <= 0)
                    {
                        continue;
                    }
                    var away = own.bounds.center - solid.bounds.center;
                    if (overlap.x < overlap.y)
                    {
                        body.transform.position += new Vector3(away.x < 0 ? -overlap.x : overlap.x, 0, 0);
                        body.velocity.x = 0;
                    }
                    else
                    {
                        body.transform.position += new Vector3(0, away.y < 0 ? -overlap.y : overlap.y, 0);
                        body.velocity.y = 0;
                    }
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var overlap = Overlap(colliders[i], colliders[j]);
                    if ((colliders[i].moving || colliders[j].moving) && overlap.x > -0.01f && overlap.y > -0.01f)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                Tell(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
                Tell(b, a, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            }
            // Only collision pairs get exit messages; Unity also sends OnTriggerExit and Stay
            // messages.
            foreach (var (a, b) in touching.Except(now).Where(p => p.Item1 && p.Item2 && !p.Item1.isTrigger && !p.Item2.isTrigger).ToList())
            {
                Tell(a, b, "OnCollisionExit");
                Tell(b, a, "OnCollisionExit");
            }
            touching = now;
        }

        static void Tell(Collider to, Collider other, string message)
        {
            Bounds p = to.bounds, q = other.bounds;
            var point = new Vector3(Middle(p.center.x, p.extents.x, q.center.x, q.extents.x), Middle(p.center.y, p.extents.y, q.center.y, q.extents.y), 0);
            object about = message == "OnTriggerEnter" ? other : new Collision { collider = other, contacts = new[] { new ContactPoint { point = point } } };
            foreach (var c in to.gameObject.components.ToList())
            {
                Engine.Send(c, message, about);
            }
        }

        static float Middle(float c1, float e1, float c2, float e2) => (Math.Max(c1 - e1, c2 - e2) + Math.Min(c1 + e1, c2 + e2)) / 2;
    }
}
