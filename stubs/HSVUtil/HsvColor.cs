// Stand-in for HsvColor of the colour picker asset (third party): hue in degrees, saturation and value from 0 to 1.
public struct HsvColor
{
    public double H;

    public double S;

    public double V;
}
