/*
 * Simple name and value row: two write-only properties set the text of their two labels.
 */
using UnityEngine;
using Telrorex.DataType;
using Telrorex;

namespace Telrorex {
    public class StatsPanel : MonoBehaviour
    {
        public UILabel m_name;
        public UILabel m_value;

        // Use this for initialization
        void Start()
        {
        
        }

        // Update is called once per frame
        void Update()
        {
        
        }

        /// <summary>
        /// Write-only; the value goes straight into the label, so there is no way to read it back
        /// here.
        /// </summary>
        public string Name
        {
            set
            {
                m_name.text = value;
            }
        }

        public string Value
        {
            set
            {
                m_value.text = value;
            }
        }

    }

}
