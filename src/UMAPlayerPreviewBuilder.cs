/// <summary>Builds the preview copy of a player's character for the character window.</summary>
public class UMAPlayerPreviewBuilder
{
}
