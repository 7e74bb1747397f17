/// <summary>The light of a block cell: sunlight and the light of light-giving blocks, 0 to 15 each.</summary>
public struct Lighting
{
    public byte sun;
    public byte block;

    public Lighting(byte _sun, byte _block)
    {
        this.sun = _sun;
        this.block = _block;
    }
}
