/*
 * State for the main window: an image path and a zoom factor, plus the two commands that act on
 * them. Both setters skip the notification when the value has not really changed. The constructor
 * hands this instance to each command, which creates them once, with no way to replace them.
 */
using TELNERIX.MCS.UI.Commands.WindowCommands.MainWindow;
using System;
using System.Windows.Input;

namespace TELNERIX.MCS.UI.ViewModels.WindowViewModels.MainWindow
{
    public class MainModel : BaseModel
    {
        private string _imagePath;

        public string ImagePath
        {
            get { return _imagePath; }
            set
            {
                // Ordinary string equality is used, so setting the same path again raises no
                // notification.
                if (_imagePath != value)
                {
                    _imagePath = value;
                    OnPropertyChanged("ImagePath");
                }
            }
        }

        /// <summary>
        /// Zoom starts at 1.0.
        /// </summary>
        private double _zoom = 1.0;
        /// <summary>
        /// 鼠标滚轮滚动速率
        /// </summary>
        public double Zoom
        {
            set
            {
                // Doubles are compared with a tolerance of 1e-10, so a change smaller than that is
                // dropped and the old value is kept. For example, going from 1.0 to 1.00000000001
                // does nothing.
                if (Math.Abs(this._zoom - value) > 0.0000000001)
                {
                    this._zoom = value;
                    this.OnPropertyChanged("Zoom");
                }
            }
            get { return this._zoom; }
        }

        public MainModel()
        {
            // Each command gets a reference to this model, so what they do depends on this
            // instance.
            OpenFileCommand = new OpenFileCommand(this);
            ZoomCommand = new ZoomCommand(this);
        }

        public ICommand OpenFileCommand { get; } // 打开文件命令
        public ZoomCommand ZoomCommand { get; } // 缩放命令
    }
}
