/*
 * Holds one subscribed process item for a write dialog and turns the operator's typed text into a
 * typed value. The constructor seeds the editable text from the item's current value. The bound
 * text is kept in ValueString until the write command calls WriteValue. WriteValue picks a parser
 * from the item's data type name and, if parsing succeeds, writes the single value through the
 * owning subscription. Both nested commands then close the dialog.
 */
namespace Welvirel.Eaf.WpfLib.Core.ViewModel.Debug
{
    using System;
    using System.Globalization;
    using System.Windows;

    using Welvirel.Eaf.Core.Model.IoClient;
    using Welvirel.Eaf.WpfLib.Core;

    /// <summary>
    /// This model is the view model for an individual subscription item. For example, if you are subscribing to $PIN and have two
    /// properties then you will have two of these subscription item models associated with the SubscriptionIfc.
    /// </summary>
    public class IoClientItemModel : WorkspaceViewModelBase
    {
        private SubscriptionIfc m_subscription;
        private ItemIfc m_item;
        private string m_valueString;

        private CommandViewModelIfc m_writeCommand;
        private CommandViewModelIfc m_abortCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="IoClientItemModel"/> class.
        /// </summary>
        /// <param name="subscription">The subscription that contains this item.</param>
        /// <param name="item">The specific item to build the view model around.</param>
        public IoClientItemModel(SubscriptionIfc subscription, ItemIfc item)
        {
            // The subscription is kept because writes go through it, not through the item.
            m_subscription = subscription;
            m_item = item;
            // A null current value shows as an empty text box rather than failing on ToString.
            m_valueString = item.Value.Value == null ? string.Empty : item.Value.Value.ToString();

            // Each command holds this view model, so executing it acts on this item's text and
            // subscription.
            m_writeCommand = new WriteCommandModel(this);
            m_abortCommand = new AbortCommandModel(this);
        }

        /// <summary>
        /// This method is called from the WriteCommand so that the user input can be formatted into an object and write to the process.
        /// </summary>
        /// <remarks>
        /// Because the UI is a string based textbox we need to figure out the data type that this property or tag (sub-property)
        /// uses. Depending on the process this same property could have different data types. The data types are also just a string
        /// and aren't enumerated, so all parsing has to be done by hand.
        /// </remarks>
        public void WriteValue()
        {
            // Stays null when parsing fails or the type is not handled, and a null value
            // suppresses the write below.
            object data = null;

            // Matched against short type names such as "Int32", not full names such as
            // "System.Int32".
            switch (m_item.Value.DataTypeName)
            {
                case "Int32":
                    int iTemp;
                    // TryParse rejects out-of-range or malformed text, for example "3000000000" or
                    // "abc", so nothing is written and no message is shown.
                    if (int.TryParse(m_valueString, out iTemp))
                    {
                        data = iTemp;
                    }

                    break;
                case "UInt32":
                    uint uTemp;
                    // A leading minus such as "-1" fails here and leaves data null.
                    if (uint.TryParse(m_valueString, out uTemp))
                    {
                        data = uTemp;
                    }

                    break;
                case "Int16":
                    short sTemp;
                    // Only values from -32768 to 32767 parse.
                    if (short.TryParse(m_valueString, out sTemp))
                    {
                        data = sTemp;
                    }

                    break;
                case "UInt16":
                    ushort usTemp;
                    // Only values from 0 to 65535 parse.
                    if (ushort.TryParse(m_valueString, out usTemp))
                    {
                        data = usTemp;
                    }

                    break;
                case "Byte":
                    byte bTemp;
                    // Only 0 to 255 parse, so "300" produces no write.
                    if (byte.TryParse(m_valueString, out bTemp))
                    {
                        data = bTemp;
                    }

                    break;
                case "Single":
                    float fTemp;
                    // Uses the current culture's number format, so the decimal separator depends
                    // on the machine settings.
                    if (float.TryParse(m_valueString, out fTemp))
                    {
                        data = fTemp;
                    }

                    break;
                case "Boolean":
                    bool bValTemp;
                    // Accepts only "True" or "False" in any letter case, with surrounding white
                    // space allowed; "1" or "0" fail.
                    if (bool.TryParse(m_valueString, out bValTemp))
                    {
                        data = bValTemp;
                    }

                    break;
                case "String":
                    // Text is written unchanged, and an empty text box writes an empty string.
                    data = m_valueString;
                    break;
                case "DateTime":
                    DateTime dtTemp;
                    // Parsed with the UI culture, so the accepted date order follows the
                    // operator's language settings.
                    if (DateTime.TryParse(m_valueString, CultureInfo.CurrentUICulture, DateTimeStyles.None, out dtTemp))
                    {
                        data = dtTemp;
                    }

                    break;
                default:
                    // An unhandled type shows a message naming the type and leaves data null.
                    MessageBox.Show(
                        string.Format(
                        CultureInfo.InvariantCulture, "Das Schreiben vom Datentyp '{0}' ist nicht implementiert", m_item.Value.DataTypeName));
                    break;
            }

            if (data != null)
            {
                // Item id and value are paired by position in two one-element arrays.
                m_subscription.WriteSynchronous(new string[] { m_item.ItemId }, new object[] { data });
            }
        }

        /// <summary>
        /// Gets the subscription associated with this item.
        /// </summary>
        public SubscriptionIfc Subscription
        {
            get { return m_subscription; }
        }

        /// <summary>
        /// Gets the underlying ItemIfc object.
        /// </summary>
        public ItemIfc Item
        {
            get { return m_item; }
        }

        /// <summary>
        /// Gets or sets the string representation of the value.
        /// </summary>
        public string ValueString
        {
            get { return m_valueString; }
            // The setter only stores the text and raises no change notification, so other bindings
            // to this property are not refreshed.
            set { m_valueString = value; }
        }

        /// <summary>
        /// Gets the current data type of the item.
        /// </summary>
        public string DataType
        {
            get
            {
                if (m_item.Value.Value == null)
                {
                    return string.Empty;
                }
                else
                {
                    // Returns the runtime type's full name, for example "System.Int32", which
                    // differs from the short DataTypeName that WriteValue matches.
                    return m_item.Value.Value.GetType().ToString();
                }
            }
        }

        /// <summary>
        /// Gets the write command for writing the item's value to the process from ValueString.
        /// </summary>
        public CommandViewModelIfc WriteCommand
        {
            get { return m_writeCommand; }
        }

        /// <summary>
        /// Gets the abort command for closing the write dialog if the user does not want to write.
        /// </summary>
        public CommandViewModelIfc AbortCommand
        {
            get { return m_abortCommand; }
        }

        private class WriteCommandModel : CommandViewModelBase<IoClientItemModel>
        {
            public WriteCommandModel(IoClientItemModel viewModel)
                : base(viewModel)
            {
            }

            /// <summary>
            /// When the user accepts the write, then call the write method in the view model to perform the write and close the dialog.
            /// </summary>
            protected override void Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
            {
                // The dialog closes after this call whether or not a value was written.
                ViewModel.WriteValue();
                this.RequestClose();
            }
        }

        private class AbortCommandModel : CommandViewModelBase<IoClientItemModel>
        {
            public AbortCommandModel(IoClientItemModel viewModel)
                : base(viewModel)
            {
            }

            /// <summary>
            /// When the user cancels the assignment of this property, then close the dialog.
            /// </summary>
            protected override void Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
            {
                // Closes without writing, leaving the item's value unchanged.
                this.RequestClose();
            }
        }
    }
}
