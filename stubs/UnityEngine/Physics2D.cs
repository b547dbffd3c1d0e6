// Stand-in for the Unity engine: 2D bodies, boxes, enter messages and Linecast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2 force;

        // Adds force / mass x 0.02 to the velocity in the next step; the mass is 1.
        public void AddForce(Vector2 force) => this.force = this.force + force;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    // Axis-aligned at its object's position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject => collider.gameObject;

        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        public static bool queriesStartInColliders = true;

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignoredLayers.Add((layer1, layer2));
            ignoredLayers.Add((layer2, layer1));
        }

        // The first box that the line meets.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = 1;
            foreach (BoxCollider2D box in Live<BoxCollider2D>().Where(b => queriesStartInColliders || !Overlap(b.transform.position - (Vector3)start, b.size)))
            {
                float[] x = Slab(start.x, end.x, box.transform.position.x, box.size.x);
                float[] y = Slab(start.y, end.y, box.transform.position.y, box.size.y);
                float enter = Math.Max(0, Math.Max(x[0], y[0]));
                if (enter <= Math.Min(x[1], y[1]) && enter <= nearest)
                {
                    nearest = enter;
                    hit.collider = box;
                }
            }
            return hit;
        }

        // Where, from 0 at start to 1 at end, the line enters and leaves the box's band.
        static float[] Slab(float start, float end, float centre, float size)
        {
            float low = (centre - size / 2 - start) / (end - start), high = (centre + size / 2 - start) / (end - start);
            return new[] { Math.Min(low, high), Math.Max(low, high) };
        }

        internal static void Step()
        {
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                // No gravity is added, unlike Unity, where a Rigidbody2D falls under gravity by
                // default.
                body.velocity = body.velocity + body.force * Time.deltaTime;
                body.force = Vector2.zero;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
            }
            List<BoxCollider2D> boxes = Live<BoxCollider2D>();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D a in boxes)
            {
                foreach (BoxCollider2D b in boxes.Skip(boxes.IndexOf(a) + 1))
                {
                    // Only Enter messages are sent and overlapping bodies are not pushed apart,
                    // unlike Unity, which also sends Stay and Exit messages and resolves contacts
                    // between solid colliders.
                    if ((a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>())
                        && !ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))
                        && Overlap(a.transform.position - b.transform.position, a.size + b.size)
                        && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        SendAll(a, b, a.isTrigger || b.isTrigger);
                        SendAll(b, a, a.isTrigger || b.isTrigger);
                    }
                }
            }
            touching = now;
        }

        static void SendAll(Collider2D to, Collider2D other, bool trigger)
        {
            foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(script, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)other : new Collision2D { collider = other });
            }
        }

        // For two boxes, size is the sum of their sizes.
        static bool Overlap(Vector2 gap, Vector2 size) => Math.Abs(gap.x) * 2 < size.x && Math.Abs(gap.y) * 2 < size.y;

        static List<T> Live<T>() => Engine.Objects.SelectMany(o => o.components.OfType<T>()).ToList();
    }
}
