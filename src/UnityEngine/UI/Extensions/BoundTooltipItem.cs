using UnityEngine;
using UnityEngine.UI;


namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/Bound Tooltip/Tooltip Item")]
    public class BoundTooltipItem : MonoBehaviour
    {
        /// <summary>
        /// The last Awake wins when several exist. Instance only searches the scene while this is
        /// null.
        /// </summary>
        private static BoundTooltipItem instance;
        public Text TooltipText;
        public Vector3 ToolTipOffset;

        /// <summary>
        /// Is the tooltip already active?
        /// </summary>
        public bool IsActive
        {
            get
            {
                // activeSelf, so this reports true even while a parent is inactive.
                return this.gameObject.activeSelf;
            }
        }

        /// <summary>
        /// Cache the instance, also auto find the TooltipText if not set.
        /// </summary>
        private void Awake()
        {
            instance = this;
            if (!TooltipText)
            {
                TooltipText = GetComponentInChildren<Text>();
            }
            // Starts hidden, so the tooltip only appears through ShowTooltip.
            HideTooltip();
        }

        /// <summary>
        /// Show the tooltip, sets the text and the position
        /// </summary>
        /// <param name="text">Text for the Tooltip Item</param>
        /// <param name="pos">Screen Position for the Tooltip to show</param>
        public void ShowTooltip(string text, Vector3 pos)
        {
            if (TooltipText.text != text)
            {
                TooltipText.text = text;
            }
            // ToolTipOffset is added to pos before placing, in the same space as pos.
            this.transform.position = (pos + ToolTipOffset);
            gameObject.SetActive(true);
        }
        /// <summary>
        /// Hide the Tooltip Item
        /// </summary>
        public void HideTooltip()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Safe access to the instance for the tooltip
        /// </summary>
        public static BoundTooltipItem Instance
        {
            get
            {
                if (instance == null)
                {
                    // FindObjectOfType skips inactive objects, so a tooltip that starts inactive
                    // and never ran Awake is not found.
                    instance = FindObjectOfType<BoundTooltipItem>();
                }
                return instance;
            }
        }
    }
}
