// Stand-in for the Unity engine (UnityEngine.Camera): an orthographic camera looking down +z from its transform's position; it converts points and draws nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float _orthographicSize = 5f;
        [SerializeField] private float _farClipPlane = 1000f;

        // The enabled Camera on the live object tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        public float orthographicSize { get { return _orthographicSize; } set { _orthographicSize = value; } }
        public float farClipPlane { get { return _farClipPlane; } set { _farClipPlane = value; } }
        public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        /// <summary>
        /// Only the transform's position is used here, so the camera always counts as facing +z
        /// with no roll. Unity's point conversions also apply the camera's rotation.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = 2f * _orthographicSize;
            return new Vector3(c.x + (p.x - 0.5f) * h * aspect, c.y + (p.y - 0.5f) * h, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = 2f * _orthographicSize;
            return new Vector3((p.x - c.x) / (h * aspect) + 0.5f, (p.y - c.y) / h + 0.5f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }
}
