using UnityEngine;

namespace Legacy
{
	/// <summary>
	/// Plans the paths entities walk. The plan is the straight way to the target; a target of
	/// Vector3.zero means no position was found, and the entity gets no path.
	/// </summary>
	public class PathFinderThread
	{
		public static PathFinderThread Instance = new PathFinderThread();

		public void FindPath(EntityAlive _entity, Vector3 _target, float _speed, object _owner)
		{
			PathNavigate navigator = _entity.getNavigator();
			navigator.PathTarget = _target == Vector3.zero ? (Vector3?)null : _target;
			navigator.Speed = _speed;
		}
	}
}
