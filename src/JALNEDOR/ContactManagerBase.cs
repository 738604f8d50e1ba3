using System.Collections.Generic;
using JALNEDOR.Json;
using UnityEngine;
using UnityEngine.UI;

namespace JALNEDOR
{
    /// <summary>
    /// The contact form: a category, the player's mail address and a message, sent to the server
    /// with the player's ids. The game gives the texts and the categories.
    /// </summary>
    public abstract class ContactManagerBase : MonoBehaviour
    {
        [SerializeField]
        private GameObject contactDialog;

        [SerializeField]
        private Text titleText;

        [SerializeField]
        private Text descriptionText;

        [SerializeField]
        private Dropdown categoryDropdown;

        [SerializeField]
        private InputField mailAddressInput;

        /// <summary>
        /// The mail field's placeholder.
        /// </summary>
        [SerializeField]
        private Text exampleText;

        [SerializeField]
        private InputField messageInput;

        [SerializeField]
        private Text errorText;

        /// <summary>
        /// The divider and the ids shown under the message.
        /// </summary>
        [SerializeField]
        private Text cautionText;

        private bool sending;

        /// <summary>
        /// Label and message template of each category.
        /// </summary>
        protected abstract KeyValuePair<string, string>[] Category { get; }

        /// <summary>
        /// Label of the id the game's server gave this device.
        /// </summary>
        protected abstract string GenerateId { get; }

        /// <summary>
        /// Label of the server's user number.
        /// </summary>
        protected abstract string PublicId { get; }

        protected abstract string TitleText { get; }

        protected abstract string DescriptionText { get; }

        /// <summary>
        /// Shown when the mail address is not valid.
        /// </summary>
        protected abstract string ErrorText { get; }

        protected abstract string ExampleMailAddress { get; }

        protected abstract string Caution { get; }

        public void Open()
        {
            titleText.text = TitleText;
            descriptionText.text = DescriptionText;
            exampleText.text = ExampleMailAddress;
            errorText.text = ErrorText;
            errorText.gameObject.SetActive(false);
            cautionText.text = Caution + "\n" + GenerateId + " : " + MainManager.User.GenerateId + "\n" + PublicId + " : " + MainManager.User.Id;

            categoryDropdown.options.Clear();
            foreach (KeyValuePair<string, string> category in Category)
            {
                categoryDropdown.options.Add(new Dropdown.OptionData() { text = category.Key });
            }
            categoryDropdown.value = 0;
            mailAddressInput.text = string.Empty;
            CategoryChange();

            OldMainManager.DialogActive(true, contactDialog);
        }

        /// <summary>
        /// The category dropdown's change: the message starts from that category's template.
        /// </summary>
        public void CategoryChange()
        {
            messageInput.text = Category[categoryDropdown.value].Value;
        }

        public void Send()
        {
            if (sending)
            {
                return;
            }
            string mail = mailAddressInput.text.Trim();
            int at = mail.IndexOf('@');
            if (at < 1 || mail.LastIndexOf('.') < at + 2 || mail.EndsWith("."))
            {
                errorText.gameObject.SetActive(true);
                return;
            }
            errorText.gameObject.SetActive(false);

            sending = true;
            var param = new object[] {
                "category", Category[categoryDropdown.value].Key,
                "mail", mail,
                "message", messageInput.text,
                "generate_id", MainManager.User.GenerateId,
                "user_id", MainManager.User.Id
            };
            new JsonController<JsonBase>(Url.FeedBack("Insert"), json =>
            {
                sending = false;
                if (this != null)
                {
                    Close();
                }
            }, () =>
            {
                sending = false;
                Debug.LogWarning("Contact: sending failed");
            }, param);
        }

        public void Close()
        {
            OldMainManager.DialogActive(false, contactDialog);
        }
    }
}
