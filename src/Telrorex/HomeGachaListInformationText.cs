/*
 * A text row of the information list. Text sets its label, and Root exposes the inner object so
 * whoever creates the row can offset the text without moving the row in the grid.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
    public class HomeGachaListInformationText : MonoBehaviour
    {
        [SerializeField]
        private GameObject _root;

        [SerializeField]
        private UILabel _text;

        // ----------------------------------------
        // Properties
        // ----------------------------------------

        public GameObject Root { get { return _root; } }

        public string Text { set { _text.text = value; } }

        // ========================================
        // MonoBehaviour
        // ========================================

        private void Awake()
        {}

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        void OnDestroy()
        {
        }
    }
}
