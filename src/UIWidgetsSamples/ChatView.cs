namespace UIWidgetsSamples
{
    using UIWidgets;
    using UnityEngine;

    /// <summary>
    /// ChatView.
    /// </summary>
    public class ChatView : ListViewCustomHeight<ChatLineComponent, ChatLine>
    {
        /// <summary>
        /// Fills the specified component with the specified item.
        /// </summary>
        /// <param name="component">Component.</param>
        /// <param name="item">Item.</param>
        protected override void SetData(ChatLineComponent component, ChatLine item)
        {
            // All drawing, including the red color for SomethingHappened lines, is done in
            // ChatLineComponent.SetData. The coloring overrides below are empty, so highlight and
            // selection never overwrite those colors.
            component.SetData(item);
        }

        /// <summary>
        /// Highlights the specified component.
        /// </summary>
        /// <param name="component">Component.</param>
        protected override void HighlightColoring(ChatLineComponent component)
        {
        }

        /// <summary>
        /// Selects the specified component.
        /// </summary>
        /// <param name="component">Component.</param>
        protected override void SelectColoring(ChatLineComponent component)
        {
        }

        /// <summary>
        /// Sets component sub objects color to default.
        /// </summary>
        /// <param name="component">Component.</param>
        protected override void DefaultColoring(ChatLineComponent component)
        {
        }
    }
}
