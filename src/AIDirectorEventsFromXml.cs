/*
 * A Unity component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class AIDirectorEventsFromXml : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
	}
}
