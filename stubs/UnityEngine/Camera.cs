// Stand-in for UnityEngine.Camera: the main camera look-up and an orthographic view; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        public float aspect
        {
            get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
        }

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        /// <summary>Screen pixels to world, through an orthographic view of half-height orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float x = (Screen.width == 0 ? 0f : position.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
            float y = (Screen.height == 0 ? 0f : position.y / Screen.height * 2f - 1f) * orthographicSize;
            Transform t = transform;
            return t.position + t.right * x + t.up * y + t.forward * position.z;
        }
    }
}
