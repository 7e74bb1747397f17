/*
 * Fills the bindings of a paint material info panel from one BlockTextureData and shows that
 * material's tile from the opaque texture atlas. SetMaterial stores the material, sets the icon
 * texture and UV rectangle, then calls RefreshBindings so GetBindingValue recomputes every bound
 * field. Each field falls back to an empty string, or "False" for the perk state, when no material
 * is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class XUiC_MaterialInfoWindow : XUiController
{
	private BlockTextureData blockTextureData;

	private XUiV_Texture iconTexture;

	/// <summary>
	/// Static and built on first use, so all panels share one map from binding name to case number.
	/// </summary>
	private static Dictionary<string, int> indexFieldNameMap;

	public override void Init()
	{
		base.Init();
		iconTexture = GetChildById("materialTexture").ViewComponent as XUiV_Texture;
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// Only clears the dirty flag, and only while the panel is visible; no other refresh
		// happens here.
		if (IsDirty && ViewComponent.IsVisible)
		{
			IsDirty = false;
		}
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		string fieldName = binding.FieldName;
		if (fieldName != null)
		{
			if (indexFieldNameMap == null)
			{
				indexFieldNameMap = new Dictionary<string, int>(10)
				{
					{
						"materialname",
						0
					},
					{
						"category",
						1
					},
					{
						"perkpaintstate",
						2
					},
					{
						"blockname",
						3
					},
					{
						"description",
						4
					},
					{
						"paintcost",
						5
					},
					{
						"materialskill",
						6
					},
					{
						"materiallevel",
						7
					},
					{
						"textureUrl",
						8
					},
					{
						"creativeModeOnly",
						9
					}
				};
			}
			// Unknown field names fall through and return false, so other binders may handle them.
			if (indexFieldNameMap.TryGetValue(fieldName, out var value2))
			{
				switch (value2)
				{
				case 0:
					value = ((blockTextureData != null) ? Localization.Get("paintUI_currentMaterial", string.Empty) : string.Empty);
					return true;
				case 1:
					value = ((blockTextureData != null) ? Localization.Get(blockTextureData.Group, string.Empty) : string.Empty);
					return true;
				case 2:
					// Reads True when the material is locked behind a perk, meaning LockedByPerk
					// is not empty, for example a perk name.
					value = ((blockTextureData == null) ? false.ToString() : (blockTextureData.LockedByPerk != string.Empty).ToString());
					return true;
				case 3:
					value = ((blockTextureData != null) ? Localization.Get(blockTextureData.Name, string.Empty) : string.Empty);
					return true;
				case 4:
					value = ((blockTextureData != null) ? Localization.Get("materialDesc", string.Empty) : string.Empty);
					return true;
				case 5:
					value = ((blockTextureData != null) ? blockTextureData.PaintCost.ToString() : string.Empty);
					return true;
				case 6:
					value = string.Empty;
					if (blockTextureData != null && blockTextureData.LockedByPerk != string.Empty)
					{
						// Resolves the locking perk through the local player's skills to show its
						// localized name.
						Skill skillByName = xui.playerUI.entityPlayer.Skills.GetSkillByName(blockTextureData.LockedByPerk);
						value = skillByName.LocalizedName;
					}
					return true;
				case 7:
					value = ((blockTextureData != null) ? blockTextureData.RequiredLevel.ToString() : string.Empty);
					return true;
				case 8:
					value = ((blockTextureData != null) ? Localization.Get("materialHelp", string.Empty) : string.Empty);
					return true;
				case 9:
					value = ((blockTextureData != null) ? Localization.Get("UIFromCreative", string.Empty) : string.Empty);
					return true;
				}
			}
		}
		return false;
	}

	public void SetMaterial(BlockTextureData newTexture)
	{
		blockTextureData = newTexture;
		// A null material clears both the texture and the UV rectangle, leaving an empty icon.
		if (blockTextureData == null)
		{
			iconTexture.Texture = null;
			iconTexture.UVRect = default(Rect);
		}
		else
		{
			Rect uVRect;
			switch (blockTextureData.TextureID)
			{
			// Texture ID 0 gets the zero UV rectangle; any other ID indexes the opaque atlas's UV
			// mapping to select its tile within the shared diffuse texture.
			case 0:
				uVRect = WorldConstants.uvRectZero;
				break;
			default:
				uVRect = MeshDescription.meshes[MeshDescription.MESH_OPAQUE].textureAtlas.uvMapping[blockTextureData.TextureID].uv;
				break;
			}
			iconTexture.Texture = MeshDescription.meshes[MeshDescription.MESH_OPAQUE].textureAtlas.diffuseTexture;
			iconTexture.UVRect = uVRect;
		}
		// Runs on both branches, so the bound text always matches the new material or its absence.
		RefreshBindings(false);
	}
}
