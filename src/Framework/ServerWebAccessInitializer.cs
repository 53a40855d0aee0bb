/*
 * Builds the web-access objects when the scene loads, then removes itself. It creates a facade
 * object with a ServerWebRequestFacade as a sibling of this object. Under the facade it adds a
 * child holding a ServerWebAccessControl and a ServerWebAccessManager that share one configuration
 * per server type. The controller is initialised first because the manager's Init takes it as a
 * parameter.
 */
using UnityEngine;
using Framework.Extension;

namespace Framework
{
    public class ServerWebAccessInitializer : MonoBehaviour
    {
        void Awake()
        {
            GameObject facadeObj = new GameObject("webaccess_facade");
            facadeObj.AddComponent<ServerWebRequestFacade>();
            facadeObj.transform.parent = this.transform.parent;

            // The loop body runs only for the server type whose value is 0; the switch sets
            // options only when that type is SIM.
            for (int i = 0; i < 1; ++i)
            {
                GameObject accessObj = new GameObject("webaccess_manager_" + ((SERVER_TYPE)i).ToString());
                ServerWebAccessManager.ConfigParam wamConf = new ServerWebAccessManager.ConfigParam();
                ServerWebAccessControl.ConfigParam wacConf = new ServerWebAccessControl.ConfigParam();
                switch ((SERVER_TYPE)i)
                {
                    case SERVER_TYPE.SIM:
                        wamConf.verbose = true;
                        wacConf.encryptParam = true;
                        wacConf.stUserAgent = "DORBETOR Web Client for CCV 2014";
                        break;
                }

                // Init returns null for a duplicate server type, and that null controller is then
                // passed to the manager's Init.
                var controller = accessObj.AddComponent<ServerWebAccessControl>().Init((SERVER_TYPE)i, wacConf);
                var manager = accessObj.AddComponent<ServerWebAccessManager>().Init((SERVER_TYPE)i, controller, wamConf);
                // The manager's Init also returns null on a duplicate, so the quit handler is only
                // attached to a registered manager.
                if (manager != null)
                {
                    // After the service end the announcement's button closes the app.
                    manager.CloseAppDelegate += Application.Quit;
                }
                accessObj.transform.parent = facadeObj.transform;
            }

            // The initialiser is only needed once; the objects it created stay, because each Init
            // marks them DontDestroyOnLoad.
            gameObject.CallDestroy();
        }
    }
}
