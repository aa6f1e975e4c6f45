namespace UIWidgetsSamples
{
    using UIWidgets;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Helper for DialogInput.
    /// </summary>
    public class DialogInputHelper : MonoBehaviour
    {
        /// <summary>
        /// The input field for Username.
        /// </summary>
        [SerializeField]
        public InputField Username;

        /// <summary>
        /// The input field for Password.
        /// </summary>
        [SerializeField]
        public InputField Password;

        /// <summary>
        /// Reset current data.
        /// </summary>
        public void Refresh()
        {
            // Both fields are cleared so the dialog can be reused.
            Username.text = string.Empty;
            Password.text = string.Empty;
        }

        /// <summary>
        /// Validate current data.
        /// </summary>
        /// <returns>true if valid; otherwise false.</returns>
        public bool Validate()
        {
            // The username is trimmed but the password is not, so "  " fails as a username but
            // passes as a password.
            var is_username_valid = Username.text.Trim().Length > 0;
            var is_password_valid = Password.text.Length > 0;

            // Focus goes to the first invalid field, with the username checked before the
            // password.
            if (!is_username_valid)
            {
                Username.Select();
            }
            else if (!is_password_valid)
            {
                Password.Select();
            }

            return is_username_valid && is_password_valid;
        }
    }
}
