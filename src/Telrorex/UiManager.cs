/*
 * Game-specific UI manager built on Framework.UiManager. On singleton awake it sends network
 * exception reports to a coroutine that opens a game dialog, waits for the answer and then runs
 * the caller's callbacks. It also supplies the layer rules the base class asks for: which layers
 * count as UI, the UI layer mask, and when a target under a parent is moved onto the parent's
 * layer.
 */
using UnityEngine;

namespace Telrorex
{
    public class UiManager : Framework.UiManager
    {
        public static string TAG_HOME { get { return "home"; } }

        protected override void OnSingletonAwake()
        {
            base.OnSingletonAwake();
            // NetworkExceptionDialog shows its errors through the game's own dialogs.
            Framework.NetworkExceptionDialog.OpenDialogDelegate = info => StartCoroutine( open_network_exception_dialog( info ) );
        }

        private System.Collections.IEnumerator open_network_exception_dialog( Framework.NetworkExceptionDialog.NetworkExceptionInfo info )
        {
            // The dialog kind follows the info: a yes/no dialog when a no callback exists, an
            // error dialog when only a yes label is given, and otherwise a confirmation. The
            // yes/no dialog falls back to the DIALOG_NO and DIALOG_YES texts.
            Framework.UiDialogHandle handle;
            if( info.noDelegate != null )
            {
                handle = UiDialogFactory.OpenYesNo( info.title, info.message, info.noText ?? "DIALOG_NO", info.yesText ?? "DIALOG_YES", ePanel.Overlay );
            }
            else if( info.yesText != null )
            {
                handle = UiDialogFactory.OpenError( info.title, info.message, info.yesText, ePanel.Overlay );
            }
            else
            {
                handle = UiDialogFactory.OpenConfirmation( info.title, info.message, ePanel.Overlay );
            }
            yield return StartCoroutine( handle.WaitForResponse() );

            // A No answer runs the no callback, any other answer runs the yes callback if one is
            // set, and the close callback runs after either.
            if( handle.Result == Framework.UiDialogHandle.eResult.No )
            {
                info.noDelegate();
            }
            else if( info.yesDelegate != null )
            {
                info.yesDelegate();
            }
            if( info.closeDelegate != null )
            {
                info.closeDelegate();
            }
        }

        protected override void layerCheck( GameObject parent, GameObject target )
        {
            var layer = parent.layer;

            var set_layer_change = false;
            switch( layer )
            {
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                    set_layer_change = true;
                    break;
            }

            // Only parents on layers 8 to 12 pass their layer down, recursively, to the target;
            // layer 24 counts as UI in isUILayer but is not propagated here.
            if( set_layer_change && target.layer != layer )
            {
                Framework.Utility.ChangeLayerRecursively( target.transform, layer, null );
            }
        }

        protected override bool isUILayer( int layer )
        {
            var result = false;

            switch( layer )
            {
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 24:
                    result = true;
                    break;
            }

            return result;
        }

        protected override int getUILayerMask()
        {
            return 16785152;
        }

    }

}
