/*
 * Lets the user pick a png, jpg, jpeg or bmp file and stores its path in MainModel.ImagePath. The
 * command is enabled whenever a model was given to the constructor.
 */
using Microsoft.Win32;
using System;
using System.Windows.Input;
using TELNERIX.MCS.UI.ViewModels.WindowViewModels.MainWindow;

namespace TELNERIX.MCS.UI.Commands.WindowCommands.MainWindow
{
    /// <summary>
    /// 打开文件命令：选择图片文件并设置到MainModel的ImagePath
    /// </summary>
    public class OpenFileCommand : ICommand
    {
        private readonly MainModel _mainModel;

        public OpenFileCommand(MainModel mainModel)
        {
            _mainModel = mainModel;
        }

        public event EventHandler CanExecuteChanged
        {
            // Forwarding to CommandManager.RequerySuggested makes WPF re-check CanExecute on its
            // own input events.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _mainModel != null;
        }

        public void Execute(object parameter)
        {
            var dialog = new OpenFileDialog { Filter = "(Image File)|*.png;*.jpg;*.jpeg;*.bmp" };
            // ShowDialog returns a nullable bool; only true sets the path, so Cancel leaves
            // ImagePath unchanged.
            if (dialog.ShowDialog() == true)
            {
                _mainModel.ImagePath = dialog.FileName;
            }
        }
    }
}
