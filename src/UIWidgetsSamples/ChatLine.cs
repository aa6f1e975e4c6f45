namespace UIWidgetsSamples
{
    using System;
    using UIWidgets;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// ChatLine type.
    /// </summary>
    [Serializable]
    public class ChatLine : IItemHeight
    {
        /// <summary>
        /// User name.
        /// </summary>
        [SerializeField]
        public string UserName;

        /// <summary>
        /// Message.
        /// </summary>
        [SerializeField]
        public string Message;

        /// <summary>
        /// Time.
        /// </summary>
        [SerializeField]
        public DateTime Time;

        /// <summary>
        /// Type.
        /// </summary>
        [SerializeField]
        public ChatLineType Type;

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public float Height { get; set; }
    }
}
