/*
 * Reads a feral horde time that only save versions 2 and 3 contain, and hands it to the wandering
 * horde component.
 */
using System.IO;

public class AIDirectorFeralHordeTimeFixupComponent : AIDirectorComponent
{
    public override void Read(BinaryReader _stream, int _version)
    {
        if (_version > 1 && _version < 4)
        {
            ulong nextFeralHordeTime = _stream.ReadUInt64();
            Director.GetComponent<AIDirectorWanderingHordeComponent>().NextFeralHordeTime = nextFeralHordeTime;
        }
    }
}
