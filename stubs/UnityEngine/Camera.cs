// Stand-in for UnityEngine.Camera (engine rendering): an orthographic camera over the whole screen. It
// maps screen pixels to world points by its position and size; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 1f;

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
