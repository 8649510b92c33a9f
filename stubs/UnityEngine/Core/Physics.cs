// Part of the Unity engine stand-in: colliders and physics queries; rays hit the enabled box colliders of active
// objects, and colliders report, as triggers do, when their boxes begin to overlap; nothing moves by physics.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal static readonly List<Collider> s_All = new List<Collider>();

        public Collider()
        {
            s_All.Add(this);
        }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }

        // The world box, axis-aligned (rotation is left out).
        internal Bounds WorldBounds()
        {
            Vector3 s = Vector3.Scale(size, transform.lossyScale);
            return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        // The physics step of a frame: each two enabled box colliders on active objects (of different
        // objects) whose boxes begin to overlap send OnTriggerEnter(the other collider) to both objects.
        internal static void Step()
        {
            Collider.s_All.RemoveAll(c => c.m_Destroyed);
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (Collider c in Collider.s_All)
            {
                BoxCollider box = c as BoxCollider;
                // isTrigger is not checked, so two plain boxes also get OnTriggerEnter. Unity
                // sends trigger messages only when one of the pair is a trigger and a Rigidbody is
                // involved, and it also sends OnTriggerStay and OnTriggerExit, which this stub
                // never does.
                if (box != null && box.enabled && box.gameObject != null && box.gameObject.activeInHierarchy)
                {
                    boxes.Add(box);
                }
            }
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (boxes[i].gameObject != boxes[j].gameObject && boxes[i].WorldBounds().Intersects(boxes[j].WorldBounds()))
                    {
                        touching.Add((boxes[i], boxes[j]));
                        if (!s_Touching.Contains((boxes[i], boxes[j])))
                        {
                            entered.Add((boxes[i], boxes[j]));
                        }
                    }
                }
            }
            s_Touching = touching;
            foreach ((Collider a, Collider b) in entered)
            {
                a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // The mask of -1 takes in every layer. Unity's default raycast mask leaves out the
            // Ignore Raycast layer.
            return Raycast(ray, out hitInfo, float.PositiveInfinity, -1);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, -1);
        }

        // The nearest enabled box collider of an active object on a layer of the mask that the ray crosses.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
        }

        // Every hit, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            System.Collections.Generic.List<RaycastHit> hits = new System.Collections.Generic.List<RaycastHit>();
            foreach (GameObject go in GameObject.AllObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    float distance;
                    if (box.enabled && HitBox(ray, box, out distance) && distance <= maxDistance)
                    {
                        hits.Add(new RaycastHit { collider = box, point = ray.GetPoint(distance), distance = distance });
                    }
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // The slab test in the box's own space; the distance is measured along the ray in world space.
        private static bool HitBox(Ray ray, BoxCollider box, out float distance)
        {
            Transform t = box.transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = box.center - box.size * 0.5f;
            Vector3 max = box.center + box.size * 0.5f;
            float near = 0f;
            float far = float.PositiveInfinity;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1E-08f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                    {
                        return false;
                    }
                    continue;
                }
                float a = (min[i] - o[i]) / d[i];
                float b = (max[i] - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(a, b));
                far = Mathf.Min(far, Mathf.Max(a, b));
                if (near > far)
                {
                    return false;
                }
            }
            // A ray that starts inside a box gets near = 0 and counts as a hit at distance 0.
            // Unity's raycasts do not detect a collider whose inside holds the ray's origin.
            distance = near;
            return true;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// Both Gizmos methods draw nothing in this stub, while Unity draws the line or icon in the
        /// Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawIcon(Vector3 center, string name)
        {
        }
    }
}
