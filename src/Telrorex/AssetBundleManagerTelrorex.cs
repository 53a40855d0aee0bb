/*
 * Subclasses AssetBundleManager: Load hands the scene and arguments unchanged to the base
 * implementation, while OnPlayFromScene is overridden with an empty body so that hook does nothing
 * here.
 */
using Framework;
using System.Collections.Generic;
using UnityEngine;
namespace Telrorex
{
    public class AssetBundleManagerTelrorex : AssetBundleManager
    {
        public AssetBundleManagerTelrorex()
        {
        }

        public override AssetBundleManager.WaitForLoadingCombined Load(string scene, Dictionary<string, object> args)
        {
            return base.Load(scene, args);
        }

        public override void OnPlayFromScene()
        {
        }
    }
}
