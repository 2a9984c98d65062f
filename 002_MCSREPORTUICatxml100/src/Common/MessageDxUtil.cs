/*
 * Wraps DevExpress DXMessageBox with fixed captions and icons, so callers pass only the message
 * text. Three caption-and-icon pairs are used: the tips caption with the asterisk, the warning
 * caption with the exclamation mark, and the error caption with the hand. The methods differ only
 * in that pair and in the buttons offered.
 */
using System.Windows;
using DevExpress.Xpf.Core;

namespace TELNERIX.MCS.REPORT.UI.Common
{
    public class MessageDxUtil
    {

        /// <summary>
        /// 提示
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static MessageBoxResult ShowTips(string message)
        {
            // Each call blocks until the user closes the dialog, then returns the button that was
            // pressed.
            return DXMessageBox.Show(message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
        /// <summary>
        /// 警告
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static MessageBoxResult ShowWarning(string message)
        {
            return DXMessageBox.Show(message, "警告信息", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// 错误
        /// </summary>
        /// <param name="message"></param>
        public static MessageBoxResult ShowError(string message)
        {
            return DXMessageBox.Show(message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// 消息框-询问是否操作
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static MessageBoxResult ShowYesNoAndError(string message)
        {
            // Offers Yes and No under the error caption. Callers compare the result with
            // MessageBoxResult.Yes.
            return DXMessageBox.Show(message, "错误信息", MessageBoxButton.YesNo, MessageBoxImage.Hand);
        }

        /// <summary>
        /// 消息框-询问是否操作
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static MessageBoxResult ShowYesNoAndTips(string message)
        {
            return DXMessageBox.Show(message, "提示信息", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// 消息框-询问是否操作
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static MessageBoxResult ShowYesNoAndWarning(string message)
        {
            return DXMessageBox.Show(message, "警告信息", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
        }


        /// <summary>
        /// 消息框-询问是否操作
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static MessageBoxResult ShowYesNoCancelAndTips(string message)
        {
            // The only method that offers Cancel, so callers must handle a third result besides
            // Yes and No.
            return DXMessageBox.Show(message, "提示信息", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// 删除弹框操作
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool DelDialogResult(string message)
        {
            MessageBoxResult result = DXMessageBox.Show(message, "提示信息", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
            // Any result other than Yes, including No, gives false, so a deletion goes ahead only
            // on an explicit Yes.
            if (result == MessageBoxResult.Yes)
            {
                return true;
            }
            return false;
        }
    }
}
