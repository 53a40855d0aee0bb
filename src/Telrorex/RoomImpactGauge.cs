/*
 * Displays one item-bonus impact gauge: a name label, a formatted value label, and front and back
 * fill sprites. Initialize fixes the gauge type, which selects the localization keys and colors.
 * UpdateParameter then pulls the current bonus for that type, while Update pulses the back
 * sprite's alpha up and down every frame.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
    public class RoomImpactGauge : MonoBehaviour
    {
        /// <summary>
        /// Both key arrays are indexed by (int) eImpactGauge, so their order must follow that enum.
        /// </summary>
        private static readonly string[] c_impactNameKeyArray =
        {
            "ROOM_IMPACT_EXP",
            "ROOM_IMPACT_PIECE_SCORE",
            "ROOM_IMPACT_TIME",
            "ROOM_IMPACT_SCORE",
        };

        private static readonly string[] c_impactValueKeyArray =
        {
            "ROOM_IMPACT_EXP_VALUE_FORMAT",
            "ROOM_IMPACT_PIECE_SCORE_VALUE_FORMAT",
            "ROOM_IMPACT_TIME_VALUE_FORMAT",
            "ROOM_IMPACT_SCORE_VALUE_FORMAT",
        };

        [SerializeField] private UILabel m_impactNameLabel;
        [SerializeField] private UILabel m_impactValueLabel;

        [Space(8.0f)]
        [SerializeField] private UISprite m_gaugeFrontSprite;
        [SerializeField] private UISprite m_gaugeBackSprite;

        RoomDef.eImpactGauge m_eImpactGauge;

        int impactValue
        {
            // The localized format string receives the value as argument 0.
            set => m_impactValueLabel.text = string.Format(LocalizationManager.Get(c_impactValueKeyArray[(int)m_eImpactGauge]), value);
        }

        public float gaugeFrontValue
        {
            set => m_gaugeFrontSprite.fillAmount = value;
        }

        public float gaugeBackValue
        {
            set => m_gaugeBackSprite.fillAmount = value;
        }

        void Awake()
        {
            // The labels and fills start empty until Initialize and UpdateParameter run.
            m_impactNameLabel.text = string.Empty;
            m_impactValueLabel.text = string.Empty;
            gaugeFrontValue = 0.0f;
            gaugeBackValue = 0.0f;
        }

        void Start()
        {
        }

        float m_gaugeBackAlpha;
        bool m_isGaugeBackAlphaAdd = true;

        /// <summary>
        /// Moves m_gaugeBackAlpha between 0 and 1 at alphaAddSpeed per unit of Util.deltaTime,
        /// clamping and reversing at each end. With alphaMax at 0.6, the sprite alpha swings
        /// between 0 and 0.6.
        /// </summary>
        void Update()
        {
            if (m_isGaugeBackAlphaAdd)
            {
                m_gaugeBackAlpha += RoomDefinition.impactGaugeAnim.alphaAddSpeed * Util.deltaTime;

                if (m_gaugeBackAlpha >= 1.0f)
                {
                    m_isGaugeBackAlphaAdd = !m_isGaugeBackAlphaAdd;
                    m_gaugeBackAlpha = 1.0f;
                }
            }
            else
            {
                m_gaugeBackAlpha -= RoomDefinition.impactGaugeAnim.alphaAddSpeed * Util.deltaTime;

                if (m_gaugeBackAlpha <= 0.0f)
                {
                    m_isGaugeBackAlphaAdd = !m_isGaugeBackAlphaAdd;
                    m_gaugeBackAlpha = 0.0f;
                }
            }

            var alpha = m_gaugeBackAlpha * RoomDefinition.impactGaugeAnim.alphaMax;
            m_gaugeBackSprite.alpha = alpha;
        }

        void OnDestroy()
        {
        }

        /// <summary>
        /// Must run before UpdateParameter, since the type set here selects which bonus is read.
        /// </summary>
        public void Initialize(RoomDef.eImpactGauge in_impactGauge)
        {
            m_eImpactGauge = in_impactGauge;

            m_impactNameLabel.text = LocalizationManager.Get(c_impactNameKeyArray[(int)m_eImpactGauge]);

            RoomDef.ImpactGaugeColor impactGaugeColor = RoomDefinition.GetImpactGaugeColor(m_eImpactGauge);
            m_impactNameLabel.gradientTop = impactGaugeColor.impactNameLabel;
            m_impactValueLabel.color = impactGaugeColor.impactValueLabel;
            m_gaugeFrontSprite.color = impactGaugeColor.gaugeFrontSprite;
        }

        public void UpdateParameter()
        {
            RoomDef.ItemBonus itemBonus = RoomData.ItemBonus.Get(m_eImpactGauge);

            if (itemBonus != null)
            {
                impactValue = itemBonus.impactAddValue;
                // Bonus values are percentages: a gaugeValue of 75 fills 0.75 of the sprite, and
                // 150 is clamped to a full gauge.
                gaugeFrontValue = Mathf.Clamp01(itemBonus.gaugeValue * 0.01f);
                gaugeBackValue = Mathf.Clamp01(itemBonus.gaugeAddValue * 0.01f);
            }
            else
            {
                impactValue = 0;
                gaugeFrontValue = 0.0f;
                gaugeBackValue = 0.0f;
            }
        }
    } // class RoomImpactGauge
} // namespace Telrorex
