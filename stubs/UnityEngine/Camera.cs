// Stands in for the Unity engine: an orthographic camera. ScreenToWorldPoint maps the screen's
// pixels onto the view of orthographicSize around the camera's position.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        [field: SerializeField] public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// The loaded scene's first active camera.
        /// </summary>
        public static Camera main => PlayerLoop.Find<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }
}
