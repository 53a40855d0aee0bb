/*
 * Refreshes the impact gauge set at its configured position each time this object is enabled, but
 * only once RoomHome exists and has initialized.
 */
using UnityEngine;

namespace Telrorex
{
    public class RoomImpactGaugeInitializer : MonoBehaviour
    {
        [SerializeField] private RoomDef.eImpactGaugePos m_impactGaugePos;

        private void OnEnable()
        {
            if (RoomHome.Exists && RoomHome.isInitialized)
            {
                RoomHome.GaugeSet.UpdateParameter(m_impactGaugePos);
            }
        }
    } // class RoomImpactGaugeInitializer
} // namespace Telrorex
