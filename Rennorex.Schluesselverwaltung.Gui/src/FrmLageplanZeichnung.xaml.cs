/*
 * Shows a site-plan drawing editor. The constructor wraps the Diagram control in a
 * LageplanZeichnen and registers it with DatenSingleton, and the close command removes that
 * registration before closing. IsObjektkey and IsGruppenkey turn feature flags into Visibility for
 * the window's own bindings. On load, the ribbon's application menu button is relabelled with its
 * Label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Ribbon;
using System.Windows.Controls.Primitives;

namespace Rennorex.Schluesselverwaltung.Gui
{
	/// <summary>
	/// Interaction logic for FrmLageplanZeichnung.xaml
	/// </summary>
	public partial class FrmLageplanZeichnung : Window
	{


		private LageplanZeichnen myLageplanZeichnen;
		public Visibility IsObjektkey
		{
			get
			{
				#region Properties
				if (Entitaeten.KeyMainVorgaben.HasObjektFeatures) { return Visibility.Visible; }
				else { return Visibility.Collapsed; }
				#endregion
			}
		}
		public Visibility IsGruppenkey
		{
			get { return Entitaeten.KeyMainVorgaben.HasGroupFeatures ? Visibility.Visible : Visibility.Collapsed; }
		}
		public FrmLageplanZeichnung()
		{
			this.InitializeComponent();
			this.DataContext = this;
			myLageplanZeichnen = new LageplanZeichnen(Diagram, false);
			DatenSingleton.SetEditorZeichnung(this.myLageplanZeichnen);

		}

		private void CommandBindingCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void CommandBindingExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// Removes the registration made in the constructor, so DatenSingleton no longer refers
			// to this window's drawing.
			DatenSingleton.SetEditorZeichnung(null);
			Close();
		}

		private void FrmLageplanZeichnungLoaded(object sender, RoutedEventArgs e)
		{
			ReplaceRibbonApplicationMenuButtonContent(appMenu);
		}

		/// <summary>
		/// Relies on the menu template's layout: a Grid whose child 0 is the toggle button and
		/// child 2 is the popup. Any other layout makes a cast or an index throw.
		/// </summary>
		private void ReplaceRibbonApplicationMenuButtonContent(RibbonApplicationMenu menu)
		{
			var layoutRoot = (Grid)VisualTreeHelper.GetChild(menu, 0);
			var toggleButton = (RibbonToggleButton)layoutRoot.Children[0];
			ReplaceRibbonToggleButtonContent(toggleButton, menu.Label);
			var popup = (Popup)layoutRoot.Children[2];
			// Set to null first so the lambda can refer to itself and unsubscribe, so the popup's
			// button is relabelled on the first opening only.
			EventHandler popupOpenedHandler = null;
			popupOpenedHandler = (e,n) =>
			{
				var decorator = (Decorator)popup.Child;
				var grid = (Grid)decorator.Child;
				var canvas = (Canvas)grid.Children[1];
				var toggleButton1 = (RibbonToggleButton)canvas.Children[0];
				ReplaceRibbonToggleButtonContent(toggleButton1, menu.Label);
				popup.Opened -= popupOpenedHandler;
			};

			popup.Opened += popupOpenedHandler;

		}

		/// <summary>
		/// Empties the button's StackPanel and adds one white TextBlock with the text; the
		/// background border is dimmed to half opacity.
		/// </summary>
		private void ReplaceRibbonToggleButtonContent(RibbonToggleButton toggleButton, string text)
		{
			var layoutRoot = (Grid)VisualTreeHelper.GetChild(toggleButton, 0);
			var backgroundBorder = (Border)layoutRoot.Children[1];
			backgroundBorder.Opacity = 0.5;
			var innerGrid = (StackPanel)layoutRoot.Children[2];
			var uiElementCollection = innerGrid.Children;
			uiElementCollection.RemoveRange(0, uiElementCollection.Count);
			TextBlock tb1 = new TextBlock(new System.Windows.Documents.Run(text)) { Foreground = Brushes.White };
			uiElementCollection.Add(tb1);
		}

	}
}
