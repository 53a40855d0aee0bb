// Stand-in for NGUI's UICamera: the component on the camera that turns input into widget events.
// Here taps come from the host (EngineHost.Tap sends OnClick); this keeps which camera is the UI's.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();

	/// <summary>The camera that handled the last input: all input goes through the main UI camera here.</summary>
	public static Camera currentCamera
	{
		get { return mainCamera; }
	}

	/// <summary>The camera of the first enabled UI camera, or null.</summary>
	public static Camera mainCamera
	{
		get
		{
			list.RemoveAll(c => c == null);
			return list.Count > 0 ? list[0].cachedCamera : null;
		}
	}

	public Camera cachedCamera
	{
		get { return GetComponent<Camera>(); }
	}

	protected virtual void OnEnable()
	{
		list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
	}
}
