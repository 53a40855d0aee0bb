/*
 * Pushes its serialized ticker key on Start and pops it on destroy, one Set matched by one Pop.
 */
using UnityEngine;

namespace Telrorex
{
    public class UiHomeInfoScroll : MonoBehaviour
    {
        [SerializeField]
        private string m_info_text_label;
        void Start()
        {
            UiHomeInfoManager.Set(m_info_text_label);

        }
        void OnDestroy()
        {
            UiHomeInfoManager.Pop();
        }
    }
}
