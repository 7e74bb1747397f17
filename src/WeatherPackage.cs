/// <summary>The weather of one biome as the server sends it: a value per weather parameter, and the rain, snow and wet surfaces.</summary>
public class WeatherPackage
{
    public float[] param = new float[System.Enum.GetValues(typeof(WeatherCondition.WeatherParam)).Length];
    public float particleRain;
    public float particleSnow;
    public float surfaceWet;
    public float surfaceSnow;
    public byte biomeID;
}
