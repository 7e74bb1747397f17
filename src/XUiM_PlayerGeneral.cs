/*
 * Unity component whose Start and Update are empty, so it adds no behavior.
 */
using UnityEngine;

public class XUiM_PlayerGeneral : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
