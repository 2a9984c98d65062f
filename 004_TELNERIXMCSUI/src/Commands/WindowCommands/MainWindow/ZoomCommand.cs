/*
 * Changes MainModel.Zoom by a factor of 1.1 on each call: it grows for a positive command
 * parameter and shrinks for a negative one.
 */
using System;
using System.Windows.Input;
using TELNERIX.MCS.UI.ViewModels.WindowViewModels.MainWindow;

namespace TELNERIX.MCS.UI.Commands.WindowCommands.MainWindow
{
    /// <summary>
    /// 缩放命令：参数大于0放大，小于0缩小MainModel的Zoom
    /// </summary>
    public class ZoomCommand : ICommand
    {
        private readonly MainModel _mainModel;

        public ZoomCommand(MainModel mainModel)
        {
            _mainModel = mainModel;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _mainModel != null;
        }

        public void Execute(object parameter)
        {
            double delta = Convert.ToDouble(parameter ?? 0);
            // Multiplying and dividing by the same factor makes the steps symmetric: 1.0 goes to
            // 1.1 and back to about 1.0, or down to about 0.909. No bound is applied here.
            if (delta > 0)
                _mainModel.Zoom = _mainModel.Zoom * 1.1;
            else if (delta < 0)
                _mainModel.Zoom = _mainModel.Zoom / 1.1;
        }
    }
}
