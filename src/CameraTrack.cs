/*
 * Each frame, moves the camera along its local z by the mouse wheel within minZoom to maxZoom. The
 * resulting zoom fraction brightens the optional light and aims the camera at a point blended
 * between two target-relative points. If a named point is not found under target, the frame ends
 * early and the camera keeps its previous aim.
 */
using UnityEngine;

public class CameraTrack : MonoBehaviour
{
	public Transform target;
	public string pointAName;
	public Vector3 pointAOffset;
	public string pointBName;
	public Vector3 pointBOffset;
	public float minZoom;
	public float maxZoom;
	public Light cameraLight;

	private Vector3 result = Vector3.zero;

	public CameraTrack()
	{
	}

	public void Update()
	{
		if (target == null)
			return;

		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,
			Mathf.Clamp(transform.localPosition.z - Input.GetAxis("Mouse ScrollWheel"), minZoom, maxZoom));

		float zoomDelta = maxZoom - minZoom;
		float cameraDelta = transform.localPosition.z - minZoom;
		// Fraction of the zoom range, for example minZoom -10, maxZoom -2 and z -6 give 4 / 8 =
		// 0.5.
		float percentage = cameraDelta / zoomDelta;

		if (cameraLight != null)
		{
			// Intensity runs from 1 at minZoom to 8 at maxZoom.
			cameraLight.intensity = 7 * percentage + 1;
		}

		Vector3 pointA = pointAOffset;
		if (pointAName.Length > 0) {
			Transform pointATrans = target.FindInChilds (pointAName);

			if (pointATrans != null) {
				pointA += pointATrans.position;
			}
			else {
				return;
			}
		}
		else {
			pointA += target.transform.position;
		}

		Vector3 pointB = pointBOffset;
		if (pointBName.Length > 0) {
			Transform pointBTrans = target.FindInChilds (pointBName);

			if (pointBTrans != null) {
				pointB += pointBTrans.position;
			}
			else {
				return;
			}
		}
		else {
			pointB += target.transform.position;
		}

		float resX =  Mathf.Lerp(pointA.x, pointB.x, percentage);
		float resY =  Mathf.Lerp(pointA.y, pointB.y, percentage);
		float resZ =  Mathf.Lerp(pointA.z, pointB.z, percentage);

		result = new Vector3(resX, resY, resZ);

		// A blend landing exactly on the world origin leaves the aim unchanged.
		if (result != Vector3.zero)
			transform.LookAt(result);
	}
}
