/// <summary>
/// Empty UI controller with no members of its own; it only inherits XUiController.
/// </summary>
public class XUiC_LSystemRuleEntry : XUiController
{
}
