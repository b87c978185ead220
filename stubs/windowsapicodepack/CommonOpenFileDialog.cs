// Stand-in for the Windows API Code Pack's CommonOpenFileDialog (namespace
// Microsoft.WindowsAPICodePack.Dialogs), written from Gui's FileExplorerViewModel: it hands
// on to the Windows Forms folder and file dialogs.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// Shows a Windows Forms folder or file dialog and stores the chosen paths, returning Ok or
    /// Cancel.
    /// </summary>
    public enum CommonFileDialogResult { None, Ok, Cancel }

    public class CommonOpenFileDialog
    {
        public string InitialDirectory { get; set; }

        public bool IsFolderPicker { get; set; }

        public bool Multiselect { get; set; }

        /// <summary>
        /// Ignored in this stub, as is ShowHiddenItems; the Code Pack applies both.
        /// </summary>
        public bool AllowNonFileSystemItems { get; set; }

        public bool ShowHiddenItems { get; set; }

        public string FileName { get; private set; }

        public IEnumerable<string> FileNames { get; private set; } = new string[0];

        public CommonFileDialogResult ShowDialog()
        {
            if (this.IsFolderPicker)
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = this.InitialDirectory ?? string.Empty })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return CommonFileDialogResult.Cancel;
                    }
                    this.FileName = dialog.SelectedPath;
                    this.FileNames = new[] { dialog.SelectedPath };
                    return CommonFileDialogResult.Ok;
                }
            }
            using (OpenFileDialog dialog = new OpenFileDialog { InitialDirectory = this.InitialDirectory, Multiselect = this.Multiselect })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return CommonFileDialogResult.Cancel;
                }
                this.FileName = dialog.FileName;
                this.FileNames = dialog.FileNames;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
