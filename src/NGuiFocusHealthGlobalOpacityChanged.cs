/*
 * Keeps the alpha of the child sprites spriteBorder and spritePlayers equal to the player UI's
 * background global opacity. Update rewrites their colors only when that opacity differs from the
 * last value applied.
 */
using UnityEngine;

public class NGuiFocusHealthGlobalOpacityChanged : MonoBehaviour
{
	protected LocalPlayerUI playerUI
	{
		get
		{
			// The parent lookup runs on first use and its result is cached.
			return this.cachedPlayerUI ?? (this.cachedPlayerUI = base.GetComponentInParent<LocalPlayerUI>());
		}
	}

	protected void Awake()
	{
		this.myTransform = base.gameObject.transform;
		this.spriteBorder = this.myTransform.FindChild("spriteBorder").GetComponent<UISprite>();
		this.spritePlayers = this.myTransform.FindChild("spritePlayers").GetComponent<UISprite>();
	}

	protected void Update()
	{
		if (this.oldOpacityValue != this.playerUI.xui.BackgroundGlobalOpacity)
		{
			float backgroundGlobalOpacity = this.playerUI.xui.BackgroundGlobalOpacity;
			this.oldOpacityValue = backgroundGlobalOpacity;
			Color color = this.spriteBorder.color;
			this.spriteBorder.color = new Color(color.r, color.g, color.b, backgroundGlobalOpacity);
			color = this.spritePlayers.color;
			this.spritePlayers.color = new Color(color.r, color.g, color.b, backgroundGlobalOpacity);
		}
	}

	private Transform myTransform;

	private UISprite spriteBorder;

	private UISprite spritePlayers;

	private LocalPlayerUI cachedPlayerUI;

	/// <summary>
	/// Starting at -1 makes the first Update apply the opacity, unless the opacity is itself -1.
	/// </summary>
	private float oldOpacityValue = -1f;
}
