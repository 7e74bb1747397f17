using System.Collections.Generic;

/// <summary>The world editor's selection tool: the actions it offers in the level tools' menu.</summary>
public class BlockToolSelection : IBlockTool
{
	private readonly List<NGuiAction> actions = new List<NGuiAction>();

	public IEnumerable<NGuiAction> GetActions()
	{
		return this.actions;
	}
}
