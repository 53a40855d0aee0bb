/*
 * Holds chosen child transforms at a fixed local pose while Animator layer 0 is transitioning.
 * Start resolves the serialized paths to transforms; LateUpdate, after animation, snapshots their
 * local position, rotation and scale on the first transition frame and writes that snapshot back
 * on later transition frames.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Framework
{
	[RequireComponent (typeof (Animator))]
	public class IgnoreAnimationBlending : MonoBehaviour
	{
		[SerializeField]
		Animator _animator;

		[SerializeField]
		List<string> _nodePaths = new List<string>();

		List<Transform> _transforms = new List<Transform>();

		bool _inTransition;
		OverrideData[] _overrideData;

		void Awake()
		{
		}

		void Start()
		{
			_transforms.Clear();

			// Paths that resolve to no child are skipped, so _transforms indices need not match
			// _nodePaths.
			foreach (var path in _nodePaths) {
				var target = transform.FindChild(path);
				if(target != null)
				{
					_transforms.Add(transform.FindChild(path));
				}
				else{
				}
			}

			// One snapshot per resolved transform; LateUpdate indexes both arrays with the same i.
			_overrideData = new OverrideData[_transforms.Count];
		}

		void Update()
		{
		}

		void LateUpdate()
		{
			if (_animator == null) return;

			// A false prev with a true current value marks the first frame of a transition.
			var prev = _inTransition;
			_inTransition = _animator.IsInTransition(0);

			if (_inTransition)
			{
				for (int i = 0; i < _transforms.Count; i++)
				{
					var target = _transforms[i];

					if (!prev)
					{
						_overrideData[i].Store(target);
					}
					else
					{
						_overrideData[i].Restore(target);
					}
				}
			}
		}

		void OnDestroy()
		{
		}

		struct OverrideData
		{
			public Vector3 position;
			public Quaternion rotation;
			public Vector3 scale;

			public void Store (Transform target)
			{
				position = target.localPosition;
				rotation = target.localRotation;
				scale = target.localScale;
			}

			public void Restore (Transform target)
			{
				target.localPosition = position;
				target.localRotation = rotation;
				target.localScale = scale;
			}
		}
	}
}
