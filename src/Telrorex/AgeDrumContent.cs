/*
 * Holds one drum-roll entry's numeric value and displays its text on a UILabel assigned in the
 * editor.
 */
using UnityEngine;

namespace Telrorex
{
    public class AgeDrumContent : MonoBehaviour
    {
        /* ---- Property ---- */

        public int value { get { return m_value; } set { m_value = value; } }
        /// <summary>
        /// Write-only; writes straight to m_label, so that field must be assigned before use.
        /// </summary>
        public string label { set { m_label.text = value; } }


        /* ---- Editor operation ---- */
        [SerializeField]
        private UILabel m_label;


        /* ---- Member variable ---- */
        private int m_value;
    }
}
