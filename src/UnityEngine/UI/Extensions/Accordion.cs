namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// The required ToggleGroup lets only one item be open at a time; the layout components resize
    /// the group as items open and close.
    /// </summary>
    [RequireComponent(typeof(VerticalLayoutGroup))]
    [RequireComponent(typeof(ContentSizeFitter))]
    [RequireComponent(typeof(ToggleGroup))]
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    public class Accordion : MonoBehaviour
    {
        [SerializeField]
        Transition m_Transition;        // The type of transition that will be applied to the targets when the state changes
        [SerializeField]
        float m_TransitionDuration = 0.3f;   // The duration of the transition

        public Transition transition { get { return m_Transition; } set { m_Transition = value; } }
        public float transitionDuration { get { return m_TransitionDuration; } set { m_TransitionDuration = value; } }

        public enum Transition
        {
            Instant,
            Tween,
        }
    }
}
