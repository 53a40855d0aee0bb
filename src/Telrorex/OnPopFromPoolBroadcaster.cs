/*
 * When its object is popped from a pool, forwards the pool-pop message to each direct child and
 * that child's whole subtree, with no error if nothing handles it.
 */
namespace Telrorex
{
	using UnityEngine;
	using Framework;

	public class OnPopFromPoolBroadcaster : MonoBehaviour {
	
		void Awake () {
		}
		
		void Start () {
		
		}
		
		void Update () {	
		}

		void OnDestroy () {	
		}

		void OnPopFromPool () {
			for (int childIndex = 0; childIndex < transform.childCount; childIndex++) {
				GameObject obj = transform.GetChild(childIndex).gameObject;
				obj.BroadcastMessage (PoolManager.onPopMsgFuncName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
