/*
 * Fades a widget's alpha and deactivates the object at zero; enabling restores the color captured
 * in Awake.
 */
using UnityEngine;

public class NGuiFade : MonoBehaviour
{
	protected void Awake()
	{
		this.stdColor = this.Widget.color;
	}

	protected void OnEnable()
	{
		this.Widget.color = this.stdColor;
	}

	protected void Update()
	{
		// With FadeTime 1 alpha drops 0.01 per frame, so full alpha lasts 100 frames.
		this.Widget.color = new Color(this.Widget.color.r, this.Widget.color.g, this.Widget.color.b, Mathf.Lerp(this.Widget.color.a, this.Widget.color.a - 0.01f, this.FadeTime));
		if (this.Widget.color.a <= 0f)
		{
			base.gameObject.SetActive(false);
		}
	}

	public UIWidget Widget;

	public float FadeTime = 1f;

	private Color stdColor;
}
