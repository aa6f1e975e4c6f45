/*
 * Fills one chat list item from a ChatLine. SetData copies the name, message and formatted time,
 * colours the name and message red for SomethingHappened lines and white otherwise, then rebuilds
 * the item's LayoutGroup.
 */
namespace UIWidgetsSamples
{
    using UIWidgets;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// ChatLineComponent.
    /// </summary>
    public class ChatLineComponent : ListViewItem
    {
        /// <summary>
        /// UserName.
        /// </summary>
        [SerializeField]
        public Text UserName;

        /// <summary>
        /// Message.
        /// </summary>
        [SerializeField]
        public Text Message;

        /// <summary>
        /// Time.
        /// </summary>
        [SerializeField]
        public Text Time;

        /// <summary>
        /// Sets the component data.
        /// </summary>
        /// <param name="item">Chat line.</param>
        public void SetData(ChatLine item)
        {
            UserName.text = item.UserName;
            Message.text = item.Message;
            // The "HH" format gives 24-hour time, so 2:05:09 PM shows as "[14:05:09]".
            Time.text = item.Time.ToString("[HH:mm:ss]");
            if (item.Type == ChatLineType.SomethingHappened)
            {
                // Both branches set the colours, so if the same component is filled again with a
                // normal line, it goes back to white instead of staying red.
                UserName.color = Color.red; 
                Message.color = Color.red;
            }
            else
            {
                UserName.color = Color.white;
                Message.color = Color.white;
            }

            // The LayoutGroup is rebuilt right away, so the item's layout matches the new text in
            // the same call.
            UIWidgets.Utilites.UpdateLayout(GetComponent<LayoutGroup>());
        }
    }
}
