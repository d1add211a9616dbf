using UnityEngine;

namespace UnityExtension
{
	/// <summary>
	/// transform をキャッシュする MonoBehaviour の土台。
	/// </summary>
	public class BaseObject : MonoBehaviour
	{
		private Transform cache_transform;

		protected virtual void Awake()
		{
			cache_transform = transform;
		}

		public Transform CacheTransform
		{
			get { return cache_transform; }
		}

		public Vector3 LocalPosition
		{
			get { return cache_transform.localPosition; }
			set { cache_transform.localPosition = value; }
		}
	}
}
