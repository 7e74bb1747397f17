namespace RWG2.PathGenerators
{
    /// <summary>
    /// What a path is; saved as its number.
    /// </summary>
    public enum PathType
    {
        Street,
        CountryRoad,
        River
    }
}
