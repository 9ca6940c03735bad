// Stand-in for Unity's physics, the plainest that the game needs: sphere colliders, bodies that
// move by their velocity with no gravity, trigger and collision messages, and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // A force acts for one physics step of 0.02 s on a mass of 1.
        public void AddForce(Vector3 force)
        {
            velocity += force * 0.02f;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    [RequireComponent(typeof(Rigidbody))]
    public class Joint : Component
    {
    }

    public class Collision
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;

        public Rigidbody rigidbody
        {
            get { return collider.attachedRigidbody; }
        }

        public Transform transform
        {
            get { return rigidbody ? rigidbody.transform : collider.transform; }
        }
    }

    public static class Physics
    {
        static HashSet<Tuple<Collider, Collider>> _contacts = new HashSet<Tuple<Collider, Collider>>();

        // Finds the nearest active collider on the ray; one that the ray starts inside is missed.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            foreach (var sphere in Object.FindObjectsOfType<SphereCollider>())
            {
                var offset = origin - sphere.transform.position;
                float along = Vector3.Dot(offset, direction);
                float outside = Vector3.Dot(offset, offset) - sphere.radius * sphere.radius;
                float discriminant = along * along - outside;
                if (outside <= 0 || discriminant < 0)
                    continue;
                float distance = -along - (float)Math.Sqrt(discriminant);
                if (distance < 0 || distance > maxDistance)
                    continue;
                maxDistance = distance;
                hitInfo = new RaycastHit { point = origin + direction * distance, collider = sphere };
            }
            return hitInfo.collider != null;
        }

        // Moves the bodies, then sends OnTriggerStay to both sides of each overlap with a trigger,
        // or OnCollisionEnter on the first step of a contact between solid colliders.
        internal static void Step(float deltaTime)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                body.transform.position += body.velocity * deltaTime;
            var spheres = Object.FindObjectsOfType<SphereCollider>();
            var contacts = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < spheres.Length; i++)
            {
                for (int j = i + 1; j < spheres.Length; j++)
                {
                    SphereCollider a = spheres[i], b = spheres[j];
                    if (!Present(a) || !Present(b) || a.attachedRigidbody == b.attachedRigidbody)
                        continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, "OnTriggerStay", b);
                        Send(b, "OnTriggerStay", a);
                        continue;
                    }
                    var pair = Tuple.Create<Collider, Collider>(a, b);
                    contacts.Add(pair);
                    if (_contacts.Contains(pair))
                        continue;
                    Send(a, "OnCollisionEnter", new Collision());
                    Send(b, "OnCollisionEnter", new Collision());
                }
            }
            _contacts = contacts;
        }

        static bool Present(Collider collider)
        {
            return collider && collider.gameObject.activeInHierarchy;
        }

        // Messages go to the collider's object and to its body's, disabled behaviours included.
        static void Send(Collider collider, string message, object argument)
        {
            if (!Present(collider))
                return;
            var targets = collider.gameObject.components.OfType<MonoBehaviour>();
            var body = collider.attachedRigidbody;
            if (body && body.gameObject != collider.gameObject)
                targets = targets.Concat(body.gameObject.components.OfType<MonoBehaviour>());
            foreach (var behaviour in targets.ToArray())
                if (behaviour.awoken)
                    Engine.Call(behaviour, message, argument);
        }
    }
}
