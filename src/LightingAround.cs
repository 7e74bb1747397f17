/// <summary>The light around a block cell that its faces are shaded with: at its middle and at its eight corners.</summary>
public class LightingAround
{
    public enum Pos
    {
        X0Y0Z0,
        X1Y0Z0,
        X0Y1Z0,
        X1Y1Z0,
        X0Y0Z1,
        X1Y0Z1,
        X0Y1Z1,
        X1Y1Z1,
        Middle
    }

    private Lighting[] lights = new Lighting[9];

    public Lighting this[Pos _pos]
    {
        get { return this.lights[(int)_pos]; }
        set { this.lights[(int)_pos] = value; }
    }
}
