/*
 * Holds one shared string, Message, as a WPF dependency property, so elements bound to it update
 * whenever a status text is pushed through ReceiveMessage.
 */
using System.Windows;

namespace TELNERIX.MCS.Report.Splash
{
    public class MessageListener : DependencyObject
    {
        #region Message Property

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        /// <summary>
        /// Registered with a null default, so Message reads null until the first ReceiveMessage.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(MessageListener), new UIPropertyMetadata(null));

        #endregion Message Property

        #region Private Fields

        /// <summary>
        /// Created on first use of Instance; being a DependencyObject, it belongs to the thread
        /// that created it.
        /// </summary>
        private static MessageListener _mInstance;

        #endregion Private Fields

        private MessageListener()
        {
        }

        #region Instance

        public static MessageListener Instance
        {
            get
            {
                if (_mInstance == null)
                    _mInstance = new MessageListener();

                return _mInstance;
            }
        }

        #endregion Instance

        #region Methods
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="message"></param>
        public void ReceiveMessage(string message)
        {
            // Setting the property notifies bindings, and DispatcherHelper.DoEvents is called
            // afterwards, before returning.
            this.Message = message;
            DispatcherHelper.DoEvents();
        }

        #endregion Methods
    }
}
