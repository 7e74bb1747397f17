/*
 * Turns a checkbox into a fly-mode switch for the local player: checking it turns fly mode on and
 * stores the player, while unchecking or disabling turns it off and clears the player. While a
 * player is stored, Update adds WASD, Space and C input to its motion.
 */
using System;
using UnityEngine;

public class NGuiEditEntityMove : MonoBehaviour
{
	protected void Awake()
	{
		this.gameManager = (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
		this.checkBox = base.GetComponent<UICheckbox>();
	}

	private void Start()
	{
		this.entity = base.GetComponentInParent<LocalPlayerUI>().entityPlayer;
	}

	protected void OnDisable()
	{
		// Disabling also unchecks the box, so the next check turns fly mode on again.
		this.checkBox.isChecked = false;
		if (this.entity != null)
		{
			this.entity.IsFlyMode.Value = false;
			this.entity = null;
		}
	}

	protected void OnClick()
	{
		if (this.checkBox.isChecked)
		{
			// The player is looked up again after an uncheck or a disable cleared it.
			if (this.entity == null)
			{
				this.entity = base.GetComponentInParent<LocalPlayerUI>().entityPlayer;
			}
			this.entity.IsFlyMode.Value = true;
		}
		else
		{
			this.entity.IsFlyMode.Value = false;
			this.entity = null;
		}
	}

	protected void Update()
	{
		if (this.entity != null)
		{
			// The step per frame is 0.025, or 0.25 with Left Shift; holding W and D together adds
			// 0.025 along both forward and right.
			float num = 0.025f;
			if (Input.GetKey(KeyCode.LeftShift))
			{
				num = 0.25f;
			}
			if (Input.GetKey(KeyCode.W))
			{
				this.entity.motion += this.entity.transform.forward * num;
			}
			if (Input.GetKey(KeyCode.S))
			{
				this.entity.motion -= this.entity.transform.forward * num;
			}
			if (Input.GetKey(KeyCode.A))
			{
				this.entity.motion -= this.entity.transform.right * num;
			}
			if (Input.GetKey(KeyCode.D))
			{
				this.entity.motion += this.entity.transform.right * num;
			}
			if (Input.GetKey(KeyCode.Space))
			{
				// Space and C move along world y, while the other keys follow the player's facing.
				this.entity.motion.y = this.entity.motion.y + num;
			}
			if (Input.GetKey(KeyCode.C))
			{
				this.entity.motion.y = this.entity.motion.y - num;
			}
		}
	}

	private GameManager gameManager;

	private Entity entity;

	private UICheckbox checkBox;
}
