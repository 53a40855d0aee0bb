/*
 * Subclasses Framework.SoundMonitor and adds only empty Unity message methods.
 */
using UnityEngine;
using Framework;

namespace Telrorex {
	public class SoundMonitor : Framework.SoundMonitor {
		void Awake() {}
    
		// Use this for initialization
		void Start() {
		}

		void Update() {
		}

		void OnDestroy() {}
	}
}
