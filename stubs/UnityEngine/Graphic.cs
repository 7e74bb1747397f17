// Stand-in for the engine's UI namespace (UnityEngine.UI): the files that import it use none of its
// types here; its base class of drawn elements stands for it.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
    }
}
