// Stand-in for UnityEngine.SpriteRenderer (engine 2D): keeps the sprite it shows.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
