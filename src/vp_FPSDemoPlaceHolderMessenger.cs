using UnityEngine;

/// <summary>
/// this component presents in-game tutorial messages for
/// some primary actions in the project. typically, these
/// messages would have to adapt to a specific keybinding...
/// </summary>
public class vp_FPSDemoPlaceHolderMessenger : MonoBehaviour {

	private vp_FPPlayerEventHandler m_Player;

	private bool m_ClimbMessage = false;
	private bool m_FireMessage = false;

	// cache the player reference
	private void Start () {

		// Components further up the hierarchy are not searched, so the handler must sit on the
		// root object. Without it the component disables itself and Update never runs.
		m_Player = transform.root.GetComponent<vp_FPPlayerEventHandler>();
		if (m_Player == null) {
			enabled = false;
			return;
		}
	}

	// CONTROLS HOW DYNAMIC MESSAGES ARE PRESENTED
	private void Update () {

		if (m_Player == null)
			return;

		MessageClimb();
		MessageFire();

	}


	/// <summary>
	/// singular climbing message
	/// </summary>
	private void MessageClimb()
	{
		if (m_Player == null)
			return;

		if (!m_Player.IsFirstPerson.Get() && m_Player.Climb.Active)
		{
			// The flag makes the timer get scheduled only once per climb. It is cleared when the
			// player stops climbing or switches to first person, so the next climb shows the hint
			// again.
			if (!m_ClimbMessage)
			{
				m_ClimbMessage = true;
				vp_Timer.In(0.0f, delegate() {
					m_Player.HUDText.Send("Jump! to let go!");
				}, 3, 1.0f);
			}
		}
		else
			m_ClimbMessage = false;
	}


	/// <summary>
	/// fire message for weapon slot 4 while attacking
	/// </summary>
	private void MessageFire()
	{
		if (m_Player == null)
			return;

		if (!m_Player.IsFirstPerson.Get() && m_Player.CurrentWeaponIndex.Get() == 4 && m_Player.Attack.Active)
		{
			// Same one-shot rule as the climb hint, keyed to third person, weapon index 4 and an
			// active attack all holding together.
			if (!m_FireMessage)
			{
				m_FireMessage = true;
				vp_Timer.In(0.0f, delegate() {
					m_Player.HUDText.Send("Use the mouse wheel or number keys to select a weapon");
				}, 3, 1.0f);
			}
		}
		else
			m_FireMessage = false;
	}

}
