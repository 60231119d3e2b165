// Stand-in for the Unity engine (not served here): the built-in components, physics queries, GUI, UI and attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    // Keeps what it played.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public readonly List<AudioClip> played = new List<AudioClip>();

        /// <summary>
        /// Play and PlayOneShot only append the clip to played, unlike Unity, which plays it.
        /// </summary>
        public void Play() => played.Add(clip);

        public void PlayOneShot(AudioClip oneShot) => played.Add(oneShot);
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Camera : Component
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        static IEnumerable<T> Colliders<T>(int layerMask) where T : Collider
        {
            return SceneManager.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.GetComponents<T>()).Where(c => c.enabled);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            // Distance here is taken from each collider's transform position, unlike Unity, which
            // tests the collider's shape against the sphere.
            return Colliders<Collider>(layerMask).Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            // Only BoxColliders are hit here, as axis-aligned boxes of their size, unlike Unity,
            // which casts against every collider type and honors rotation and scale.
            return Colliders<BoxCollider>(layerMask).Any(box => Meets(box, origin, direction.normalized * maxDistance));
        }

        // Whether the segment from o to o + d meets the box, one axis at a time.
        static bool Meets(BoxCollider box, Vector3 o, Vector3 d)
        {
            float enter = 0, leave = 1;
            Vector3 min = box.transform.position - box.size / 2, max = box.transform.position + box.size / 2;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave;
        }
    }

    public class Material : Object
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        public void CombineMeshes(CombineInstance[] combine)
        {
            List<Vector3> v = new List<Vector3>();
            List<int> t = new List<int>();
            foreach (CombineInstance c in combine.Where(c => c.mesh != null))
            {
                t.AddRange(c.mesh.triangles.Select(i => i + v.Count));
                v.AddRange(c.mesh.vertices.Select(c.transform.MultiplyPoint3x4));
            }
            vertices = v.ToArray();
            triangles = t.ToArray();
        }

        public override string ToString() => "mesh of " + string.Join(" ", vertices);
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get => sharedMesh;
            set => sharedMesh = value;
        }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public static class GUI
    {
        // The label the host pressed, read by the next frame's OnGUI.
        public static string pressed;

        /// <summary>
        /// Button draws nothing here and returns true when its text equals pressed, unlike Unity,
        /// where it returns true when clicked.
        /// </summary>
        public static bool Button(Rect position, string text) => text == pressed;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float speed;
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            // SetDestination only stores the target and returns true; the agent never moves,
            // unlike Unity.
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : MonoBehaviour
    {
        public bool raycastTarget = true;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
