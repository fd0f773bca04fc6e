// Stand-in for Unity's engine: the camera, 2D physics, the animator and sprites.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking along z over pixelWidth by pixelHeight screen pixels.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 800;
        public int pixelHeight = 600;

        public static Camera main
        {
            get
            {
                GameObject[] found = GameObject.FindGameObjectsWithTag("MainCamera");
                return found.Length > 0 ? found[0].GetComponent<Camera>() : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / pixelHeight;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - pixelWidth / 2f) * unit, at.y + (position.y - pixelHeight / 2f) * unit, at.z + position.z);
        }
    }

    /// <summary>
    /// A round collider of the given radius around its object's position.
    /// </summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// A ray of direction zero, as the game casts it, hits every active collider that holds its
        /// origin, in the order their objects were made.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (GameObject go in GameObject.all)
            {
                Collider2D collider = go.GetComponent<Collider2D>();
                if (collider != null && go.activeInHierarchy && Vector2.Distance(origin, go.transform.position) <= collider.radius)
                {
                    hits.Add(new RaycastHit2D { collider = collider });
                }
            }
            return hits.ToArray();
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }
    }

    public class Sprite
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
