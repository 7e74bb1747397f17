/*
 * Tints a part's mesh on demand. Awake finds a skinned or plain mesh renderer and records its
 * shared material color, and SetHighlighted switches the material color between a fixed tint and
 * that recorded color.
 */
using UnityEngine;

public class NGuiVehiclePartHighlight : MonoBehaviour
{
	public void Awake()
	{
		this.m_rnd = base.GetComponent<SkinnedMeshRenderer>();
		if (this.m_rnd == null)
		{
			this.m_rnd = base.GetComponent<MeshRenderer>();
		}
		if (this.m_rnd != null)
		{
			this.m_defaultTint = this.m_rnd.sharedMaterial.color;
		}
	}

	public void SetHighlighted(bool highlight)
	{
		if (this.m_rnd == null)
		{
			return;
		}
		if (highlight)
		{
			this.m_rnd.material.color = this.m_highlightTint;
		}
		else
		{
			this.m_rnd.material.color = this.m_defaultTint;
		}
	}

	private Color m_highlightTint = new Color(0f, 10f, 0f, 0.5f);

	private Color m_defaultTint;

	private Renderer m_rnd;
}
