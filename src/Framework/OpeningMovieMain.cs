/*
 * Waits one frame at a time until the CriManaPlayer on this object reports PlayEnd or the left
 * mouse button is pressed, then changes to m_nextScene.
 */
using UnityEngine;
using System.Collections;
using SCENE_TYPE = Framework.SceneManager.Type;

namespace Framework
{
public class OpeningMovieMain : MonoBehaviour {

	public SceneManager.Scene m_nextScene;

	// Use this for initialization
	IEnumerator Start ()
	{
		var mana = GetComponent<CriManaPlayer>();
		while(mana.GetStatus() != CriManaPlayer.Status.PlayEnd && !Input.GetMouseButtonDown(0))
		{
			yield return null;
		}
		SceneManager.ChangeScene( m_nextScene.name, m_nextScene.type, m_nextScene.stack );
	}
}
}
