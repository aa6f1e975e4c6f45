/*
 * Mirrors a CenteredSlider's integer value in a Text label. Start subscribes to OnValuesChange and
 * writes the current value once, so the label is right before the first change. OnDestroy removes
 * the listener.
 */
namespace UIWidgetsSamples
{
    using UIWidgets;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Change slider value label.
    /// </summary>
    [RequireComponent(typeof(CenteredSlider))]
    public class CenteredSliderLabel : MonoBehaviour
    {
        [SerializeField]
        Text label;

        CenteredSlider slider;

        void Start()
        {
            slider = GetComponent<CenteredSlider>();
            if (slider != null)
            {
                slider.OnValuesChange.AddListener(ValueChanged);
                // Start writes the value once directly, because the listener fires only on later
                // changes.
                ValueChanged(slider.Value);
            }
        }

        void ValueChanged(int value)
        {
            label.text = value.ToString();
        }

        void OnDestroy()
        {
            if (slider != null)
            {
                // The listener is removed so the slider no longer calls into a destroyed label.
                slider.OnValuesChange.RemoveListener(ValueChanged);
            }
        }
    }
}
