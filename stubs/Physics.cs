// Stand-in for Unity's physics, which cannot run here: a woken body comes to rest after a moment,
// flat on one of its six faces, each alike likely; rays hit sphere colliders.
using System;

namespace UnityEngine {
    public enum ForceMode { Force }

    public class Rigidbody : Component {
        private static readonly Vector3[] faceUp = {
            new Vector3(0, 0, 0), new Vector3(180, 0, 0), new Vector3(0, 0, 90),
            new Vector3(0, 0, -90), new Vector3(90, 0, 0), new Vector3(-90, 0, 0)
        };
        private float awakeFor;
        private bool flat;
        private bool asleep;

        public void AddForce(Vector3 force, ForceMode mode) {
            awakeFor = 0;
            flat = asleep = false;
        }

        public bool IsSleeping() { return asleep; }

        // it lies flat for one step before it sleeps, so the top face can be read first
        internal void Step() {
            if (asleep) return;
            awakeFor += Engine.deltaTime;
            if (flat) {
                asleep = true;
            } else if (awakeFor >= 1) {
                transform.eulerAngles = faceUp[Random.Range(0, faceUp.Length)];
                transform.position = new Vector3(transform.position.x, 0.5f, transform.position.z);
                flat = true;
            }
        }
    }

    public class Collider : Component { }

    public class SphereCollider : Collider {
        public float radius = 0.5f;
    }

    public struct RaycastHit {
        public Collider collider;
    }

    public struct LayerMask {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics {
        // the nearest active collider on the mask's layers along the ray
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = new RaycastHit();
            Vector3 unit = direction * (1 / direction.magnitude);
            foreach (SphereCollider sphere in Engine.Active<SphereCollider>()) {
                Vector3 toCenter = sphere.transform.position - origin;
                float along = Vector3.Dot(toCenter, unit);
                float miss = Vector3.Dot(toCenter, toCenter) - along * along;
                if ((layerMask & 1 << sphere.gameObject.layer) == 0 || miss > sphere.radius * sphere.radius) continue;
                float distance = along - (float)Math.Sqrt(sphere.radius * sphere.radius - miss);
                if (distance >= 0 && distance <= maxDistance) {
                    maxDistance = distance;
                    hitInfo.collider = sphere;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Collision {
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
    }

    public struct ContactPoint {
        public Vector3 point, normal;
    }
}
