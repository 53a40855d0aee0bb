/*
 * On Start, deactivates this GameObject when the running platform appears in platformList, and
 * leaves it active otherwise.
 */
using UnityEngine;

public class UiPlatformDisable : MonoBehaviour {

	public RuntimePlatform[] platformList;

	// Use this for initialization
	void Start () {
        RuntimePlatform runtimePlatform = Application.platform;
        for (int count = 0; count < platformList.Length; ++count)
        {
            if (runtimePlatform == platformList[count])
            {
                gameObject.SetActive(false);
                break;
            }
        }
	}
}
