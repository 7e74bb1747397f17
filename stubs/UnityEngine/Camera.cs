// Stand-in for UnityEngine.Camera (engine rendering): a camera over the whole screen. It maps screen
// pixels to world points by its position and size as an orthographic camera does, and to rays from its
// position through its field of view as a perspective one does; main is the first active camera tagged
// "MainCamera". Nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 1f;

        /// <summary>The vertical field of view, in degrees.</summary>
        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get { return System.Array.Find(Object.FindObjectsOfType<Camera>(), _c => _c.isActiveAndEnabled && _c.gameObject.CompareTag("MainCamera")); }
        }

        /// <summary>The ray from the camera through the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 _position)
        {
            float tan = (float)System.Math.Tan(this.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (_position.x - this.pixelWidth * 0.5f) / (this.pixelHeight * 0.5f) * tan;
            float y = (_position.y - this.pixelHeight * 0.5f) / (this.pixelHeight * 0.5f) * tan;
            return new Ray(this.transform.position, this.transform.rotation * new Vector3(x, y, 1f));
        }

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        public Rect pixelRect
        {
            get { return new Rect(0f, 0f, this.pixelWidth, this.pixelHeight); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 _position)
        {
            float unitsPerPixel = 2f * this.orthographicSize / this.pixelHeight;
            Vector3 origin = this.transform.position;
            return new Vector3(origin.x + (_position.x - this.pixelWidth * 0.5f) * unitsPerPixel, origin.y + (_position.y - this.pixelHeight * 0.5f) * unitsPerPixel, origin.z + _position.z);
        }
    }
}
