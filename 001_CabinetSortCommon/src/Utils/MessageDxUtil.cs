/*
 * Static wrappers around DevExpress DXMessageBox.Show that fix the caption and icon for each kind
 * of message, so the caller passes only the text. Each call shows a modal box and returns the
 * button the user pressed. The YesNo and YesNoCancel variants differ from the plain ones only in
 * the buttons offered.
 */
using DevExpress.Xpf.Core;
using System.Windows;

namespace TELNERIX.MCS.Common.Utils
{
    public class MessageDxUtil
    {
        /// <summary>
        /// 普通消息提示
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static MessageBoxResult ShowTips(string message)
        {
            // OK-only box with the information icon; the result is always the button that closed
            // it.
            return DXMessageBox.Show(message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// 警告消息提示
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static MessageBoxResult ShowWarning(string message)
        {
            return DXMessageBox.Show(message, "警告信息", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// 错误消息提示
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static MessageBoxResult ShowError(string message)
        {
            return DXMessageBox.Show(message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        public static MessageBoxResult ShowYesNoAndError(string message)
        {
            return DXMessageBox.Show(message, "错误信息", MessageBoxButton.YesNo, MessageBoxImage.Hand);
        }

        public static MessageBoxResult ShowYesNoAndTips(string message)
        {
            return DXMessageBox.Show(message, "提示信息", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
        }

        public static MessageBoxResult ShowYesNoAndWarning(string message)
        {
            return DXMessageBox.Show(message, "警告信息", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
        }

        public static MessageBoxResult ShowYesNoCancelAndTips(string message)
        {
            return DXMessageBox.Show(message, "提示信息", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);
        }

        public static bool DelDialogResult(string message)
        {
            var dialogResult = DXMessageBox.Show(message, "提示信息", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
            // Only Yes returns true; any other result gives false.
            if (dialogResult == MessageBoxResult.Yes)
                return true;
            return false;
        }
    }
}
