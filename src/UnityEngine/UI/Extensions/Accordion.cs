namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// RequireComponent makes Unity add the layout group, size fitter and toggle group when this is
    /// added. The class itself only stores transition settings.
    /// </summary>
    [RequireComponent(typeof(VerticalLayoutGroup))]
    [RequireComponent(typeof(ContentSizeFitter))]
    [RequireComponent(typeof(ToggleGroup))]
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]

    public class Accordion : MonoBehaviour
    {
        public enum Transition
        {
            Instant,
            Tween,
        }

        [SerializeField]
        private Transition m_Transition = Transition.Instant;

        /// <summary>
        /// In seconds; 0 means no transition.
        /// </summary>
        [SerializeField]
        private float m_TransitionDuration = 0.3f;

        /// <summary>
        /// The transition type of the group.
        /// </summary>

        public Transition transition
        {
            get { return m_Transition; }
            set { m_Transition = value; }
        }

        /// <summary>
        /// Transition duration. Value is the seconds, would be normally quite small.
        /// <para> 0 means no transition </para> 
        /// <para> 1 means 1 seconds transition time</para> 
        /// </summary>
        public float transitionDuration
        {
            get { return m_TransitionDuration; }
            set { m_TransitionDuration = value; }
        }

    }
}
