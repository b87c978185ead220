/*
 * Hosts a file list window whose data and commands come from a FileExplorerViewModel set as
 * DataContext. Loading fills the list, double-clicking an item runs the file command on it, and
 * dropping files on the list imports them. Errors from the model are stored in LastError and
 * raised again through this window's ErrorFired.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Gui
{
	/// <summary>
	/// Interaction logic for FrmFileExplorer.xaml
	/// </summary>
	public partial class FrmFileExplorer : Window
	{
		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
		public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
		/// <summary>
		/// Static, so it holds the latest error passed on by any instance of this window.
		/// </summary>
		public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

		private FileExplorerViewModel model; 



		public FrmFileExplorer()
		{
			this.InitializeComponent();
			model = new FileExplorerViewModel();
			model.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);
			this.DataContext = model;
		}

		/// <summary>
		/// Walks up the visual tree and returns the nearest ancestor of type T, or null once the
		/// root is reached without a match.
		/// </summary>
		public T FindParent<T>(DependencyObject i_dp) where T : DependencyObject
		{
			DependencyObject parent = VisualTreeHelper.GetParent(i_dp);
			if (parent != null)
			{
				if (parent is T)
				{
					return (T)parent;
				}
				parent = (DependencyObject)FindParent<T>(parent);
				if (parent != null && parent is T)
				{
					return (T)parent;
				}

			}
			return null;
		}


		#region Buttons
		private void BtnOkClick(object sender, RoutedEventArgs e)
		{
			Close();
		}




		#endregion


		#region Event Handlers
		private void FileExplorerDblClick(object sender, MouseButtonEventArgs e)
		{
			var n = e.Source as System.Windows.Controls.ListViewItem;
			var f = n.Content;

			// The clicked item's bound object is the command parameter.
			if (model.ExecuteFileCommand.CanExecute(null)) model.ExecuteFileCommand.Execute(f);
		}

		private void ListView_DragOver(object sender, System.Windows.DragEventArgs e)
		{
			// Only drags that carry file paths get the copy cursor.
			if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
			{
				// Note that you can have more than one file.
				string[] files = (string[])e.Data.GetData(System.Windows.DataFormats.FileDrop);
				e.Effects = DragDropEffects.Copy;
			}
			else e.Effects = DragDropEffects.None;
		}

		private void listView_Drop(object sender, System.Windows.DragEventArgs e)
		{
			System.Windows.Point panelMousePos = e.GetPosition(Dateiliste);     // or the drop control name
			// A drop that hits no visual element of Dateiliste is ignored, and nothing is
			// imported.
			HitTestResult hitTest = System.Windows.Media.VisualTreeHelper.HitTest(Dateiliste, panelMousePos);
			if (hitTest == null)
				return;     // invalid droppoint

			string[] files = e.Data.GetData(System.Windows.DataFormats.FileDrop, false) as string[];
			model.ImportFileList(files);
		}


		private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
		{
			LastError = e;
			// ErrorFired starts with an empty handler, so raising it needs no subscriber.
			this.ErrorFired(this, e);
		}


		private void FormFileExplorer_Loaded(object sender, RoutedEventArgs e)
		{
			// Passes the window itself as the command parameter, so the list is filled once the
			// window has loaded.
			if (model.UpdateListeCommand.CanExecute(null)) model.UpdateListeCommand.Execute(this);
		}
		#endregion
	}
}
