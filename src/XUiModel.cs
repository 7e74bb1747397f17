/// <summary>The base of the UI's models: the data and rules a window shows, apart from its views.</summary>
public class XUiModel
{
}
