// Stand-in for Unity's physics, plain: rigidbodies move by their velocity each step; boxes that overlap
// in x/y, one of them a trigger, send OnTriggerEnter/Exit (2D among 2D colliders; a 2D exit also when one
// is disabled, deactivated or destroyed, as Physics2D.callbacksOnDisable); a CharacterController
// stops on the top of an enabled non-trigger BoxCollider and is then grounded.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(Component, Component)> contacts = new HashSet<(Component, Component)>();

        internal static void Step()
        {
            // Velocity is applied as it stands and never changes here: no gravity or drag is
            // added, as Unity does, and Rigidbody2D constraints are ignored.
            foreach (var body in Engine.Active<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
            foreach (var body in Engine.Active<Rigidbody2D>()) body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            var now = new HashSet<(Component, Component)>();
            Touch(Engine.Active<Collider>().Where(c => c.enabled).ToList<Box>(), now, "OnTriggerEnter");
            Touch(Engine.Active<Collider2D>().Where(c => c.enabled).ToList<Box>(), now, "OnTriggerEnter2D");
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
            {
                string message = a is Collider ? "OnTriggerExit" : "OnTriggerExit2D";
                bool always = a is Collider2D;
                if (always || a.gameObject.activeInHierarchy) a.gameObject.SendMessage(message, b);
                if (always || b.gameObject.activeInHierarchy) b.gameObject.SendMessage(message, a);
            }
            contacts = now;
        }

        static void Touch(List<Box> boxes, HashSet<(Component, Component)> now, string message)
        {
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Box a = boxes[i], b = boxes[j];
                    // Unity sends trigger messages only when one of the pair has a rigidbody, but
                    // this stub sends them for any overlapping pair where either box is a trigger.
                    if (!(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
                    var pair = ((Component)a, (Component)b);
                    now.Add(pair);
                    if (contacts.Contains(pair)) continue;
                    if (pair.Item1.gameObject.activeInHierarchy) pair.Item1.gameObject.SendMessage(message, b);
                    if (pair.Item2.gameObject.activeInHierarchy) pair.Item2.gameObject.SendMessage(message, a);
                }
        }

        static bool Overlap(Box a, Box b)
        {
            a.Bounds(out Vector2 aMin, out Vector2 aMax);
            b.Bounds(out Vector2 bMin, out Vector2 bMax);
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y;
        }
    }

    public abstract class Box : Behaviour
    {
        public bool isTrigger;
        internal abstract void Bounds(out Vector2 min, out Vector2 max);
    }

    public abstract class Collider : Box { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 c = transform.position + center;
            min = c - size / 2; max = c + size / 2;
        }
    }

    public class CharacterController : Collider
    {
        float radius = 0.5f, height = 2;
        public bool isGrounded { get; private set; }

        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 c = transform.position;
            min = new Vector2(c.x - radius, c.y - height / 2); max = new Vector2(c.x + radius, c.y + height / 2);
        }

        /// <summary>
        /// Returns nothing instead of Unity's CollisionFlags. Only downward motion onto the top of
        /// a box is stopped, so walls, ceilings and other collider types are passed through.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Bounds(out Vector2 min, out Vector2 max);
            float bottom = min.y, target = bottom + motion.y;
            isGrounded = false;
            foreach (var box in Engine.Active<BoxCollider>().Where(b => b.enabled && !b.isTrigger))
            {
                box.Bounds(out Vector2 boxMin, out Vector2 boxMax);
                if (boxMax.x > min.x + motion.x && boxMin.x < max.x + motion.x && bottom >= boxMax.y - 0.01f && target <= boxMax.y + 0.01f)
                {
                    target = Mathf.Max(target, boxMax.y);
                    isGrounded = true;
                }
            }
            transform.position += new Vector3(motion.x, target - bottom, 0);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public abstract class Collider2D : Box { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector2 c = (Vector2)transform.position + offset;
            min = c - size / 2; max = c + size / 2;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
    }

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public class Collision2D
    {
        public Transform transform;
    }
}
