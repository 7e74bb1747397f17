// Stand-in for UMA's UMAGenerator (character library): the generator component of the scene.
namespace UMA
{
    public class UMAGenerator : UMAGeneratorBuiltin
    {
    }
}
