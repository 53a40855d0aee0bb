using System.Collections;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// The "now loading" sign shown while the game waits (for the server, for instance). Show
	/// fades it in and Hide fades it out; while it is shown, its collider takes the touches. It is
	/// playing from the fade-in until the fade-out has ended. The fade-out runs on the animator
	/// controller's object, so that a subclass may stop its own coroutines freely.
	/// </summary>
	public class LoadingIndicator : SingletonBase<LoadingIndicator>
	{
		[SerializeField]
		[Header("- Framework.LoadingIndicator")]
		protected Collider _collider;

		[SerializeField]
		protected UiAnimatorController _rootAnimatorController;

		public static bool IsPlaying
		{
			get { return Instance != null && Instance.isPlaying(); }
		}

		public static void Show()
		{
			if (Instance != null)
			{
				Instance.fadeIn();
			}
		}

		public static void Hide()
		{
			if (Instance != null)
			{
				Instance.fadeOut();
			}
		}

		protected override void OnSingletonAwake()
		{
			setInvisible();
		}

		protected virtual void fadeIn()
		{
			_collider.enabled = true;
			if (_rootAnimatorController != null)
			{
				_rootAnimatorController.StopAllCoroutines();
				_rootAnimatorController.gameObject.SetActive(true);
				_rootAnimatorController.Open();
			}
		}

		protected virtual void fadeOut()
		{
			if (!_collider.enabled)
			{
				return;
			}
			if (_rootAnimatorController != null && _rootAnimatorController.gameObject.activeInHierarchy)
			{
				_rootAnimatorController.StopAllCoroutines();
				_rootAnimatorController.StartCoroutine(routine_fade_out(_rootAnimatorController));
			}
			else
			{
				setInvisible();
			}
		}

		/// <summary>Hides it at once.</summary>
		protected virtual void setInvisible()
		{
			_collider.enabled = false;
			if (_rootAnimatorController != null)
			{
				_rootAnimatorController.StopAllCoroutines();
				_rootAnimatorController.gameObject.SetActive(false);
			}
		}

		protected virtual bool isPlaying()
		{
			return _collider.enabled;
		}

		private IEnumerator routine_fade_out(UiAnimatorController in_controller)
		{
			in_controller.Close();
			while (in_controller.IsPlaying)
			{
				yield return null;
			}
			setInvisible();
		}
	}
}
