// Stand-in for the Unity engine (UnityEngine): the camera's rays and box colliders hit by them.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		public static Camera main => PlayerLoop.Active ().Where (g => g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null);

		// A screen point looks straight ahead from the camera at the same world x, y.
		public Ray ScreenPointToRay (Vector3 point)
		{
			return new Ray { origin = new Vector3 (point.x, point.y, transform.position.z) };
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class BoxCollider : Component
	{
		public Vector3 size;
	}

	public static class Physics
	{
		// Hits the nearest active collider ahead of the ray, within the distance, that holds its x, y.
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance)
		{
			var nearest = PlayerLoop.Active ().Select (g => g.GetComponent<BoxCollider> ()).Where (c => c != null
				&& Mathf.Abs (c.transform.position.x - ray.origin.x) <= c.size.x / 2
				&& Mathf.Abs (c.transform.position.y - ray.origin.y) <= c.size.y / 2
				&& c.transform.position.z >= ray.origin.z && c.transform.position.z - ray.origin.z <= distance)
				.OrderBy (c => c.transform.position.z).FirstOrDefault ();
			hit = new RaycastHit { transform = nearest?.transform };
			return nearest != null;
		}
	}
}
