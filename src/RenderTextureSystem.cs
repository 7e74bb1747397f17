using UnityEngine;

/// <summary>
/// A small scene of its own that a camera renders into a texture, such as the character window's
/// preview: a parent object holding the camera and the target in front of it. Nothing is drawn
/// here; the texture has the size asked for.
/// </summary>
public class RenderTextureSystem
{
	public GameObject ParentGO;

	public GameObject TargetGO;

	public Texture2D RenderTex;

	public void Create(string _name, GameObject _target, Vector3 _targetPosition, Vector3 _cameraPosition, Vector2i _size, bool _orthographic, float _scale)
	{
		this.ParentGO = new GameObject(_name);
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.transform.SetParent(this.ParentGO.transform, false);
		camera.transform.localPosition = _cameraPosition;
		this.RenderTex = new Texture2D(_size.x, _size.y);
		this.SetTargetNoCopy(_target, _targetPosition, false, _scale);
	}

	/// <summary>Makes the object the target, placed and scaled in front of the camera (it is not copied).</summary>
	public void SetTargetNoCopy(GameObject _target, Vector3 _position, bool _keepRotation, float _scale)
	{
		this.TargetGO = _target;
		_target.transform.SetParent(this.ParentGO.transform, false);
		_target.transform.localPosition = _position;
		_target.transform.localScale = Vector3.one * _scale;
		if (!_keepRotation)
		{
			_target.transform.localRotation = Quaternion.identity;
		}
	}

	/// <summary>Turns the target about its upward axis by the angle (degrees).</summary>
	public void RotateTarget(float _angle)
	{
		this.TargetGO.transform.Rotate(new Vector3(0f, _angle, 0f));
	}

	public void Cleanup()
	{
		Object.Destroy(this.ParentGO);
		this.ParentGO = null;
		this.TargetGO = null;
		this.RenderTex = null;
	}
}
