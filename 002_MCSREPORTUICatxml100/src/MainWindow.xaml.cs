/*
 * The window shows a version label read from a text file beside the executable, opens accordion
 * items as document tabs, batch-imports report files and opens PDF help manuals. The selection and
 * double-click handlers all pass the sender to ShowControl, which uses the item's Tag both as the
 * tab's name and as the key that picks its content control. The batch import gives one new id to
 * every file picked in a single dialog and stops at the first failure. The import and help
 * handlers catch exceptions and report them in message boxes.
 */
using DevExpress.Xpf.Accordion;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using Microsoft.Win32;
using TELNERIX.MCS.REPORT.UI.Bll;
using TELNERIX.MCS.REPORT.UI.Common;
using TELNERIX.MCS.REPORT.UI.UI;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace TELNERIX.MCS.REPORT.UI
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The path is built by plain concatenation, so it may hold a doubled backslash, which
        /// Windows file APIs accept.
        /// </summary>
        private readonly string VersionNumberTxtFileName = AppDomain.CurrentDomain.BaseDirectory + @"\VersionNumber.txt";

        public MainWindow()
        {
            InitializeComponent();
            var lastWriteTime = File.GetLastWriteTime(GetType().Assembly.Location);
            string ver = "";
            // The file's text is shown as it is, including any trailing newline.
            if (File.Exists(VersionNumberTxtFileName))
            {
                ver = File.ReadAllText(VersionNumberTxtFileName);
                lblEdition.Content = "版本号：" + ver;
            }
            // Covers both a missing file and a file that holds only whitespace; either way a fixed
            // legacy-version text replaces the label.
            if (string.IsNullOrWhiteSpace(ver))
            {
                lblEdition.Content = "2022-3-29号之前的版本";
            }
        }

        public MainWindow(string[] fileNames) : this()
        {
        }

        private void TreeViewItem_OnSelected(object sender, RoutedEventArgs e)
        {
            var item = sender as AccordionItem;
            ShowControl(item);
        }

        /// <summary>
        /// A null item, which happens when the sender is not an AccordionItem, or a null Tag makes
        /// the first line throw. Open panels are matched by Name: the match is activated and all
        /// the others are deactivated. A panel is only created when none matches.
        /// </summary>
        private void ShowControl(AccordionItem item)
        {
            string tabName = item.Tag.ToString();
            bool bIsOpen = false;
            if (DocumentPanelGroup.Items.Count > 0)
            {
                foreach (var control in DocumentPanelGroup.Items)
                {
                    if (control.Name == tabName)
                    {
                        control.IsActive = true;
                        bIsOpen = true;
                    }
                    else
                    {
                        control.IsActive = false;
                    }
                }
            }
            if (bIsOpen)
            {
                return;
            }
            //创建Document
            var documentPanel = new DocumentPanel();
            // New panels can be closed, but cannot be docked, floated or given a context menu.
            documentPanel.AllowDock = false;
            documentPanel.AllowFloat = false;
            documentPanel.AllowClose = true;
            documentPanel.AllowContextMenu = false;
            documentPanel.Caption = item.Header;
            switch (tabName)
            {
                case "ReportFieldSettingControl":
                    documentPanel.Content = new ReportFieldSettingControl();
                    break;
                case "ReportManagerControl":
                    documentPanel.Content = new ReportManagerControl();
                    break;
                case "UpdateLogModelControl":
                    documentPanel.Content = new UpdateLogControl();
                    break;
                // A Tag that matches no case still gets a panel, with a caption but no content.
                default:
                    break;
            }
            // Giving the panel this Name lets the loop above find it on a later selection and
            // reactivate it instead of opening a duplicate.
            documentPanel.Name = tabName;

            //加入Document
            DocumentPanelGroup.Add(documentPanel);//DocumentGroup.Add(documentPanel) 是一样的，DocumentGroup本身继承了LayoutGroup

            documentPanel.IsActive = true;//激活
        }

        //批量打开报表
        private void BatOpenFile_OnSelected(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog
                {
                    Multiselect = true,
                    Filter = "(MCS File)|*.mcs;*.bak;*.xml",
                };
                if (ofd.ShowDialog() == true)
                {
                    var filenames = ofd.FileNames;
                    var msg = string.Empty;
                    var bSuccess = false;
                    // A new id is made each time the dialog is confirmed, and every file in that
                    // batch is passed the same id.
                    var gridId = Guid.NewGuid().ToString("N");
                    for (int i = 0; i < filenames.Length; i++)
                    {
                        // The extension check ignores case. .bak, .xml and any other extension go
                        // to ReadXml.
                        if (Path.GetExtension(filenames[i]).Equals(".mcs", StringComparison.OrdinalIgnoreCase))
                        {
                            bSuccess = XmlConvertBll.ReadMcs(filenames[i], gridId, ref msg);
                        }
                        else
                        {
                            bSuccess = XmlConvertBll.ReadXml(filenames[i], gridId, ref msg);
                        }
                        // The first failure shows its message and ends the batch. Later files are
                        // not read, and nothing here undoes files already read.
                        if (!bSuccess)
                        {
                            MessageDxUtil.ShowError("导入失败：" + msg);
                            return;
                        }
                    }
                    MessageDxUtil.ShowTips("导入成功");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                LogUtil.WriteErrorLog("导入失败", ex);
                MessageDxUtil.ShowError("导入失败：" + ex.Message);
            }
            finally
            {
                // Clearing the selection lets the same item be selected again, so it can start
                // another import.
                batOpenFile.IsSelected = false;
            }
        }

        private void TvItemHelper_OnSelected(object sender, RoutedEventArgs e)
        {
            try
            {
                var url = AppDomain.CurrentDomain.BaseDirectory + @"\HelpBook\HelpBook.pdf";
                if (!File.Exists(url))
                {
                    MessageDxUtil.ShowWarning("找不到帮助手册" + url);
                    return;
                }
                // The shell opens the file with its associated viewer. A failure there, such as a
                // missing association, is caught below.
                Process.Start(url);
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("打开帮助手册失败：" + ex.Message);
            }
        }

        private void TvItemMethodUserHelper_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the same pattern as the help manual, but points to the function manual.
                var url = AppDomain.CurrentDomain.BaseDirectory + @"\HelpBook\functionUser.pdf";
                if (!File.Exists(url))
                {
                    MessageDxUtil.ShowWarning("找不到函数使用手册" + url);
                    return;
                }
                Process.Start(url);
            }
            catch (Exception ex)
            {
                MessageDxUtil.ShowError("打开函数使用手册失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Double-click matters when the item is already selected and Selected does not fire again;
        /// ShowControl then only reactivates the tab.
        /// </summary>
        private void AccordionItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = sender as AccordionItem;
            ShowControl(item);
        }

        private void TvItemLog_Selected(object sender, RoutedEventArgs e)
        {
            // For the tab to get content, this item's Tag must match a case in ShowControl's
            // switch.
            var item = sender as AccordionItem;
            ShowControl(item);
        }
    }
}
